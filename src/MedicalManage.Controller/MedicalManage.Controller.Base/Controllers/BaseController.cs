/*
 * Base for the API controllers: each controller instance creates its own Hospital_XXXX, and
 * replies are packed into the signed envelope, where the data's JSON is SM4-encrypted and the
 * signature is computed over the same data with a fresh timestamp.
 */
using System;
using System.Web.Http;
using MedicalManage.Common.Encryption;
using MedicalManage.Interface.Query.Online;
using MedicalManage.Interface.Service.Terminal.Card;
using Newtonsoft.Json;

namespace MedicalManage.Controller.Base.Controllers
{
    public class BaseController : ApiController
    {
        protected readonly Hospital_XXXX hospital_XXXX = new Hospital_XXXX();

        //加密并签名返回数据
        protected OnlineSigntrueParam GetOnlineSigntrueParamOutput<T>(T data)
        {
            // Local time as 14 digits; the same string goes into both the envelope and the
            // signature, so a receiver must check the signature against the timestamp field
            // exactly as sent.
            var timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            var result = new OnlineSigntrueParam
            {
                encryptData = new SM4Util().Encrypt_ECB(JsonConvert.SerializeObject(data)),
                timestamp = timestamp,
                sign = SignatureHelper.GetSignatureInfo(data, timestamp)
            };
            return result;
        }
    }
}
