/*
 * Flattens every model-state error into one message joined by semicolons, using the exception text
 * when an error has no message; with no errors the result is an empty string.
 */
using System.Linq;
using System.Web.Http.ModelBinding;

namespace MedicalManage.Controller.Base.Validation
{
    public static class ValidationHelper
    {
        public static string GetModelValidationErrMsg(ModelStateDictionary modelState)
        {
            var result = string.Join(";", modelState.Values.SelectMany(v => v.Errors)
                .Select(e => string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception.Message : e.ErrorMessage));
            return result;
        }
    }
}
