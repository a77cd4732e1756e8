/*
 * Encrypts and decrypts text with SM4 in ECB mode through BouncyCastle, using one fixed key:
 * strings go through UTF-8 and the ciphertext travels as Base64, so Decrypt_ECB undoes Encrypt_ECB
 * exactly.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace MedicalManage.Common.Encryption
{
    public class SM4Util
    {
        private const string Key = "MedicalManageKey";

        public string Encrypt_ECB(string plainText)
        {
            var result = Convert.ToBase64String(Process(true, Encoding.UTF8.GetBytes(plainText)));
            return result;
        }

        public string Decrypt_ECB(string cipherText)
        {
            var result = Encoding.UTF8.GetString(Process(false, Convert.FromBase64String(cipherText)));
            return result;
        }

        private static byte[] Process(bool forEncryption, byte[] input)
        {
            var cipher = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
            // SM4 takes a 128-bit key, so the constant must encode to exactly 16 UTF-8 bytes; ECB
            // uses no IV, so equal plaintexts give equal ciphertexts.
            cipher.Init(forEncryption, new KeyParameter(Encoding.UTF8.GetBytes(Key)));
            return cipher.DoFinal(input);
        }
    }
}
