/*
 * Builds the MD5 signature sent with the encrypted payloads: the data's JSON fields are sorted by
 * name, joined as key=value pairs with &, the timestamp is appended, and the UTF-8 bytes are
 * hashed to 32 uppercase hex digits.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MedicalManage.Common.Serialize;

namespace MedicalManage.Common.Encryption
{
    public static class SignatureHelper
    {
        //按字段名排序拼接后加时间戳，取MD5
        public static string GetSignatureInfo<T>(T data, string timestamp)
        {
            // Ordinal order puts uppercase before lowercase, so for {a="1", B="张"} with timestamp
            // "1" the hashed text is B=张&a=1&timestamp=1.
            var pairs = data.ConvertToData().OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value);
            var text = string.Join("&", pairs) + "&timestamp=" + timestamp;
            using (var md5 = MD5.Create())
            {
                var result = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
                return result;
            }
        }
    }
}
