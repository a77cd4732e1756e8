/*
 * Exposes the card-related HTTP POST actions (card creation, card numbers, bank-card binding, card
 * passwords, prepayment and the online card and person endpoints) and passes each request to
 * hospital_XXXX after model validation. Most actions check ModelState first: on failure they
 * return a new output object carrying only the validation message, otherwise they return the
 * service's result unchanged. Two online actions, OnlineBindCardInfo and OnlineQueryPerson, take
 * an encrypted envelope instead. They decrypt its payload, deserialize it, recompute a signature
 * and compare it with the supplied one, and only then call the service and wrap the reply in a new
 * envelope.
 */
using MedicalManage.Interface.Form.Terminal.Card;
using MedicalManage.Interface.Query.Online;
using MedicalManage.Interface.Query.Telerminal.Card;
using MedicalManage.Interface.Query.Terminal;
using MedicalManage.Interface.Query.Terminal.Base;
using MedicalManage.Interface.Query.Terminal.Card;
using MedicalManage.Controller.Base.Controllers;
using MedicalManage.Interface.Query.Terminal.Account;
using MedicalManage.Controller.Base.Validation;
using MedicalManage.Interface.Query.Telerminal.Base;
using MedicalManage.Interface.Service.Terminal.Card;
using MedicalManage.Common.Serialize;
using MedicalManage.Common.Encryption;

namespace MedicalManage.Controller.CardInfo.Controllers
{
    /// <summary>
    /// Every action reads the hospital_XXXX member and calls GetOnlineSigntrueParamOutput, neither
    /// of which is declared in this class, so both are reached through BaseController.
    /// </summary>
    public class CardInfoController : MedicalManage.Controller.Base.Controllers.BaseController
    {
        /// <summary>
        /// Creates card information; the output type is DoCreatCardInfoOut, so callers get whatever
        /// extra fields the service fills beyond Message.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("creat-card-info")]
        public MedicalManage.Interface.Query.Terminal.Card.DoCreatCardInfoOut DoCreatCardInfo(
            MedicalManage.Interface.Query.Terminal.Card.DoCreatCardInfoIn input)
        {
            var result = new DoCreatCardInfoOut();
            // When validation fails the service is never called, and the caller sees a
            // default-constructed output whose Message holds the errors from ValidationHelper.
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                // The object built above is discarded here, so the response is exactly what the
                // service returns, including a null if it returns one.
                result =
                    hospital_XXXX.DoCreatCardInfo(input);
            }
            return result;
        }

        /// <summary>
        /// Only TerminalCode from the validated input reaches the service; any other properties of
        /// DoCreateCardNoInput are checked by validation but not forwarded.
        /// </summary>
        [System.Web.Http.ActionName("creat-card-no")]
        [System.Web.Http.HttpPost]
        public ResultBase DoCreateCardNo(DoCreateCardNoInput input)
        {
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result =
                    hospital_XXXX.DoCreateCardNo(input.TerminalCode);
            }
            return result;
        }

        /// <summary>
        /// Reuses the creation input type DoCreatCardInfoIn, so the same validation rules apply to
        /// updates, but the reply is narrowed to ResultBase.
        /// </summary>
        [System.Web.Http.ActionName("update-card-info")]
        [System.Web.Http.HttpPost]
        public ResultBase UpdateCardInfo(DoCreatCardInfoIn input)
        {
            var result = new ResultBase();
            //检查model验证是否通过
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result =
                    hospital_XXXX.UpdateCardInfo(input);
            }
            return result;
        }

        /// <summary>
        /// The service receives the patient ID card number and the terminal code as separate
        /// arguments, not the input object.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("check-user-have-card")]
        public BaseList<CheckUserHaveCardOut> CheckUserHaveCard(CheckUserHaveCardInput input)
        {
            var result = new BaseList<CheckUserHaveCardOut>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result =
                    hospital_XXXX.CheckUserHaveCard(input.PatientIDCardNo, input.TerminalCode);
            }
            return result;
        }

        /// <summary>
        /// Binding and unbinding share BindBankCardIn, so a validation rule on that type affects
        /// both actions.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("bind-bank-card")]
        public ResultBase BindBankCard(BindBankCardIn input)
        {
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.BindBankCard(input);
            }
            return result;
        }

        /// <summary>
        /// Same shape as BindBankCard; only the service method differs.
        /// </summary>
        [System.Web.Http.ActionName("unbind-bank-card")]
        [System.Web.Http.HttpPost]
        public ResultBase UnBindBankCard(BindBankCardIn input)
        {
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.UnBindBankCard(input);
            }
            return result;
        }

        /// <summary>
        /// 检查终端卡密码正确性
        /// </summary>
        [System.Web.Http.ActionName("check-card-password")]
        [System.Web.Http.HttpPost]
        public ResultBase DoCheckCardPassword(DoCheckCardPasswordIn input)
        {
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.DoCheckCardPassword(input);
            }
            return result;
        }

        /// <summary>
        /// 预缴
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("pre-payment")]
        public DoPrepayOut DoPrepay(DoPrepayIn input)
        {
            // On a valid model the prepayment reply comes entirely from the service; on an invalid
            // one only Message is set.
            var result = new DoPrepayOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.DoPrepay(input);
            }
            return result;
        }

        /// <summary>
        /// 查询预缴记录
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("query-prepayment-record")]
        public BaseList<QueryPrepaymentRecordListOut> QueryPaymentRecordList(QueryPrepaymentRecordListIn input)
        {
            // The result is a BaseList, so on validation failure the caller gets an empty list
            // wrapper with Message set.
            var result = new BaseList<QueryPrepaymentRecordListOut>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.QueryPrepaymentRecordList(input);
            }
            return result;
        }

        /// <summary>
        /// 网上/线上 绑卡接口
        /// </summary>
        [System.Web.Http.ActionName("online-bind-card-info")]
        [System.Web.Http.HttpPost]
        public OnlineSigntrueParam OnlineBindCardInfo(OnlineSigntrueParam input)
        {
            // outPut is the encrypted envelope sent back; outData is used only on failure paths to
            // carry an error message before it is wrapped.
            var outPut = new OnlineSigntrueParam();
            var outData = new OnlineBindCardInfoOutput();
            //检查model验证是否通过
            if (!ModelState.IsValid)
            {
                // ModelState here covers only the outer envelope, because the decrypted payload is
                // deserialized by hand below and never passes through model binding.
                outData.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                //先解密
                var json = new SM4Util().Decrypt_ECB(input.encryptData);
                //转化成对象
                var data = NewtonsoftJsonHelper.Convert<OnlineBindCardInfoInput>(json);
                //验签
                var verify = SignatureHelper.GetSignatureInfo<OnlineBindCardInfoInput>(data, input.timestamp);
                // The signature is computed from the decrypted object plus the envelope's
                // timestamp and must equal the sent sign; a payload that decrypts and parses but
                // was signed over different data or a different timestamp is rejected.
                if (verify.Equals(input.sign))
                {
                    //验签通过则执行业务
                    var signaturedata = hospital_XXXX.OnlineBindCardInfo(data);
                    //再加密返回
                    outPut = GetOnlineSigntrueParamOutput(signaturedata);
                    // Returns straight away so that the failure wrapping at the end of the method
                    // runs only for validation or signature errors.
                    return outPut;
                }
                else
                {
                    outData.Message = "验签未成功！";
                }
            }
            // The error object is wrapped with the type argument explicitly given as ResultBase
            // rather than OnlineBindCardInfoOutput, so the same envelope format is produced for
            // both failure causes.
            outPut = GetOnlineSigntrueParamOutput<ResultBase>(outData);
            return outPut;
        }

        /// <summary>
        /// Unlike the bind and query-person actions, this one accepts and returns plain objects
        /// with no decryption or signature check.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("online-query-card-info")]
        public OnlineQueryCardInfoOutput OnlineQueryCardInfo(OnlineQueryCardInfoInput input)
        {
            var result = new OnlineQueryCardInfoOutput();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.OnlineQueryCardInfo(input);
            }
            return result;
        }

        /// <summary>
        /// （网上/线上）解绑卡信息接口
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("online-unbind-card-info")]
        public OnlineBindCardInfoOutput OnlineUnBindCardInfo(OnlineBindCardInfoInput input)
        {
            // Unbinding also takes OnlineBindCardInfoInput directly, without the encrypted
            // envelope that OnlineBindCardInfo requires.
            var result = new OnlineBindCardInfoOutput();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.OnlineUnBindCardInfo(input);
            }
            return result;
        }

        /// <summary>
        /// （网上/线上）设置默认就诊卡
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("online-set-default-cardinfo")]
        public OnlineSetDefaultCardInfoOutput OnlineSetDefaultCardInfo(OnlineSetDefaultCardInfoInput input)
        {
            // Follows the plain validation-then-service pattern; a failed check returns a new
            // output with only Message set.
            var result = new OnlineSetDefaultCardInfoOutput();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.OnlineSetDefaultCardInfo(input);
            }
            return result;
        }

        /// <summary>
        /// （网上/线上）查询人员信息
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.ActionName("online-query-person-info")]
        public OnlineSigntrueParam OnlineQueryPerson(OnlineSigntrueParam input)
        {
            // Mirrors OnlineBindCardInfo, except that the payload is deserialized as
            // OnlineQueryCardInfoInput.
            var outPut = new OnlineSigntrueParam();
            var outData = new OnlineQueryPersonOutput();
            //检查model验证是否通过
            if (!ModelState.IsValid)
            {
                outData.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                //先解密
                var json = new SM4Util().Decrypt_ECB(input.encryptData);
                //转化成对象
                var data = NewtonsoftJsonHelper.Convert<OnlineQueryCardInfoInput>(json);
                //验签
                var verify = SignatureHelper.GetSignatureInfo<OnlineQueryCardInfoInput>(data, input.timestamp);
                // On a match the service result is passed through ConvertToData before wrapping,
                // which the bind action does not do.
                if (verify.Equals(input.sign))
                {
                    //验签通过则执行业务
                    var signaturedata = hospital_XXXX.OnlineQueryPerson(data);
                    //再加密返回
                    outPut = GetOnlineSigntrueParamOutput(signaturedata.ConvertToData());
                    return outPut;
                }
                else
                {
                    outData.Message = "验签未成功！";
                }
            }
            // Reached only when model validation or the signature check fails; the message on
            // outData is wrapped as ResultBase, as in OnlineBindCardInfo.
            outPut = GetOnlineSigntrueParamOutput<ResultBase>(outData);
            return outPut;
        }
    }
}
