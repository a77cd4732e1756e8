/*
 * One card found for a patient: its card number and the patient's name.
 */
namespace MedicalManage.Interface.Query.Terminal.Account
{
    public class CheckUserHaveCardOut
    {
        public string CardNo { get; set; }
        public string PatientName { get; set; }
    }
}
