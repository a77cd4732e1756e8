/*
 * Query for a single card's prepayment records, and the shape of each record with its amount and
 * payment time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MedicalManage.Interface.Query.Terminal
{
    public class QueryPrepaymentRecordListIn
    {
        [Required]
        public string CardNo { get; set; }
    }

    public class QueryPrepaymentRecordListOut
    {
        public string CardNo { get; set; }
        public string RecordNo { get; set; }
        public decimal Amount { get; set; }
        public DateTime PayTime { get; set; }
    }
}
