// Stand-in for the hospital information system (HIS), kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using MedicalManage.Interface.Query.Online;
using MedicalManage.Interface.Query.Telerminal.Base;
using MedicalManage.Interface.Query.Telerminal.Card;
using MedicalManage.Interface.Query.Terminal;
using MedicalManage.Interface.Query.Terminal.Account;
using MedicalManage.Interface.Query.Terminal.Base;
using MedicalManage.Interface.Query.Terminal.Card;

namespace MedicalManage.Interface.Service.Terminal.Card
{
    public class Hospital_XXXX
    {
        private static int cardSeq;
        private static readonly Dictionary<string, DoCreatCardInfoIn> cards = new Dictionary<string, DoCreatCardInfoIn>();
        private static readonly Dictionary<string, string> bankCards = new Dictionary<string, string>();
        private static readonly List<QueryPrepaymentRecordListOut> prepayments = new List<QueryPrepaymentRecordListOut>();
        private static readonly Dictionary<string, List<string>> userCards = new Dictionary<string, List<string>>();

        public DoCreatCardInfoOut DoCreateCardNo(string terminalCode)
        {
            var result = new DoCreatCardInfoOut { IsSuccess = true, CardNo = terminalCode + (++cardSeq).ToString("D6") };
            return result;
        }

        public DoCreatCardInfoOut DoCreatCardInfo(DoCreatCardInfoIn input)
        {
            var result = Reply<DoCreatCardInfoOut>(!cards.ContainsKey(input.CardNo), "该卡号已建档！");
            if (result.IsSuccess)
            {
                cards[input.CardNo] = input;
                result.CardNo = input.CardNo;
            }
            return result;
        }

        public ResultBase UpdateCardInfo(DoCreatCardInfoIn input)
        {
            var result = Reply<ResultBase>(cards.ContainsKey(input.CardNo), "卡号不存在！");
            if (result.IsSuccess)
            {
                cards[input.CardNo] = input;
            }
            return result;
        }

        public BaseList<CheckUserHaveCardOut> CheckUserHaveCard(string patientIDCardNo, string terminalCode)
        {
            var result = new BaseList<CheckUserHaveCardOut> { IsSuccess = true };
            result.Data = cards.Values.Where(c => c.PatientIDCardNo == patientIDCardNo)
                .Select(c => new CheckUserHaveCardOut { CardNo = c.CardNo, PatientName = c.PatientName }).ToList();
            return result;
        }

        public ResultBase BindBankCard(BindBankCardIn input)
        {
            var result = Reply<ResultBase>(cards.ContainsKey(input.CardNo), "卡号不存在！");
            if (result.IsSuccess)
            {
                bankCards[input.CardNo] = input.BankCardNo;
            }
            return result;
        }

        public ResultBase UnBindBankCard(BindBankCardIn input)
        {
            var result = Reply<ResultBase>(bankCards.TryGetValue(input.CardNo, out var bankCardNo) && bankCardNo == input.BankCardNo, "未绑定该银行卡！");
            if (result.IsSuccess)
            {
                bankCards.Remove(input.CardNo);
            }
            return result;
        }

        public ResultBase DoCheckCardPassword(DoCheckCardPasswordIn input)
        {
            return Reply<ResultBase>(cards.TryGetValue(input.CardNo, out var card) && card.Password == input.Password, "卡号或密码错误！");
        }

        public DoPrepayOut DoPrepay(DoPrepayIn input)
        {
            var result = Reply<DoPrepayOut>(cards.ContainsKey(input.CardNo), "卡号不存在！");
            if (result.IsSuccess)
            {
                result.RecordNo = (prepayments.Count + 1).ToString("D8");
                prepayments.Add(new QueryPrepaymentRecordListOut { CardNo = input.CardNo, RecordNo = result.RecordNo, Amount = input.Amount, PayTime = DateTime.Now });
                result.Balance = prepayments.Where(p => p.CardNo == input.CardNo).Sum(p => p.Amount);
            }
            return result;
        }

        public BaseList<QueryPrepaymentRecordListOut> QueryPrepaymentRecordList(QueryPrepaymentRecordListIn input)
        {
            var result = new BaseList<QueryPrepaymentRecordListOut> { IsSuccess = true, Data = prepayments.Where(p => p.CardNo == input.CardNo).ToList() };
            return result;
        }

        public OnlineBindCardInfoOutput OnlineBindCardInfo(OnlineBindCardInfoInput input)
        {
            var result = Reply<OnlineBindCardInfoOutput>(cards.TryGetValue(input.CardNo, out var card) && card.PatientName == input.PatientName, "卡号与姓名不符！");
            var list = UserCards(input.UserId);
            if (result.IsSuccess && !list.Contains(input.CardNo))
            {
                list.Add(input.CardNo);
            }
            return result;
        }

        public OnlineQueryCardInfoOutput OnlineQueryCardInfo(OnlineQueryCardInfoInput input)
        {
            var result = new OnlineQueryCardInfoOutput { IsSuccess = true, CardNos = UserCards(input.UserId).ToList() };
            return result;
        }

        public OnlineBindCardInfoOutput OnlineUnBindCardInfo(OnlineBindCardInfoInput input)
        {
            return Reply<OnlineBindCardInfoOutput>(UserCards(input.UserId).Remove(input.CardNo), "未绑定该卡！");
        }

        public OnlineSetDefaultCardInfoOutput OnlineSetDefaultCardInfo(OnlineSetDefaultCardInfoInput input)
        {
            var list = UserCards(input.UserId);
            var result = Reply<OnlineSetDefaultCardInfoOutput>(list.Remove(input.CardNo), "未绑定该卡！");
            if (result.IsSuccess)
            {
                list.Insert(0, input.CardNo);
            }
            return result;
        }

        public OnlineQueryPersonOutput OnlineQueryPerson(OnlineQueryCardInfoInput input)
        {
            var list = UserCards(input.UserId);
            var result = Reply<OnlineQueryPersonOutput>(list.Count > 0, "未绑定就诊卡！");
            if (result.IsSuccess)
            {
                result.CardNo = list[0];
                result.PatientName = cards[list[0]].PatientName;
            }
            return result;
        }

        private static List<string> UserCards(string userId)
        {
            if (!userCards.ContainsKey(userId))
            {
                userCards[userId] = new List<string>();
            }
            return userCards[userId];
        }

        private static T Reply<T>(bool isSuccess, string failMessage) where T : ResultBase, new()
        {
            return new T { IsSuccess = isSuccess, Message = isSuccess ? null : failMessage };
        }
    }
}
