/*
 * Shapes for opening a card record (card number, patient name, ID number and password) and for
 * checking a card's password.
 */
using System.ComponentModel.DataAnnotations;
using MedicalManage.Interface.Query.Telerminal.Base;

namespace MedicalManage.Interface.Query.Terminal.Card
{
    public class DoCreatCardInfoIn
    {
        [Required]
        public string CardNo { get; set; }
        [Required]
        public string PatientName { get; set; }
        [Required]
        public string PatientIDCardNo { get; set; }
        /// <summary>
        /// Not marked Required, so a card record can be created without a password.
        /// </summary>
        public string Password { get; set; }
    }

    public class DoCreatCardInfoOut : ResultBase
    {
        public string CardNo { get; set; }
    }

    public class DoCheckCardPasswordIn
    {
        [Required]
        public string CardNo { get; set; }
        [Required]
        public string Password { get; set; }
    }
}
