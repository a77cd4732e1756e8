/*
 * Request forms for terminal card calls; [Required] refuses both a missing value and an empty
 * string, because empty strings are not allowed by default.
 */
using System.ComponentModel.DataAnnotations;

namespace MedicalManage.Interface.Form.Terminal.Card
{
    public class DoCreateCardNoInput
    {
        [Required]
        public string TerminalCode { get; set; }
    }

    public class CheckUserHaveCardInput
    {
        [Required]
        public string PatientIDCardNo { get; set; }
        [Required]
        public string TerminalCode { get; set; }
    }
}
