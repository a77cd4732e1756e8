/*
 * Request and reply shapes for binding a bank card to a card number and for prepaying money onto
 * that card.
 */
using System.ComponentModel.DataAnnotations;
using MedicalManage.Interface.Query.Telerminal.Base;

namespace MedicalManage.Interface.Query.Telerminal.Card
{
    public class BindBankCardIn
    {
        [Required]
        public string CardNo { get; set; }
        [Required]
        public string BankCardNo { get; set; }
    }

    public class DoPrepayIn
    {
        [Required]
        public string CardNo { get; set; }
        /// <summary>
        /// An omitted Amount binds as 0 and fails this check; the upper bound is double.MaxValue,
        /// so only the lower limit of 0.01 matters.
        /// </summary>
        [Range(0.01, double.MaxValue)]
        public decimal Amount { get; set; }
    }

    public class DoPrepayOut : ResultBase
    {
        public string RecordNo { get; set; }
        public decimal Balance { get; set; }
    }
}
