/*
 * Common reply shape: a success flag, plus a message that gives the reason for a failure.
 */
namespace MedicalManage.Interface.Query.Telerminal.Base
{
    public class ResultBase
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }
}
