/*
 * Request and reply shapes for the online card calls, together with the encrypted, signed envelope
 * that some of these calls travel in; every reply inherits the success flag and message from
 * ResultBase.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MedicalManage.Interface.Query.Telerminal.Base;

namespace MedicalManage.Interface.Query.Online
{
    /// <summary>
    /// Envelope used in both directions: encryptData is the Base64 SM4 ciphertext of the data's
    /// JSON, and sign is SignatureHelper's MD5 over that data and the timestamp.
    /// </summary>
    public class OnlineSigntrueParam
    {
        [Required]
        public string encryptData { get; set; }
        [Required]
        public string timestamp { get; set; }
        [Required]
        public string sign { get; set; }
    }

    public class OnlineBindCardInfoInput
    {
        [Required]
        public string UserId { get; set; }
        [Required]
        public string CardNo { get; set; }
        [Required]
        public string PatientName { get; set; }
    }

    public class OnlineBindCardInfoOutput : ResultBase
    {
    }

    public class OnlineQueryCardInfoInput
    {
        [Required]
        public string UserId { get; set; }
    }

    public class OnlineQueryCardInfoOutput : ResultBase
    {
        public List<string> CardNos { get; set; }
    }

    public class OnlineSetDefaultCardInfoInput
    {
        [Required]
        public string UserId { get; set; }
        [Required]
        public string CardNo { get; set; }
    }

    public class OnlineSetDefaultCardInfoOutput : ResultBase
    {
    }

    public class OnlineQueryPersonOutput : ResultBase
    {
        public string CardNo { get; set; }
        public string PatientName { get; set; }
    }
}
