/*
 * Json.NET helpers; ConvertToData turns any object into a name-to-value dictionary by serializing
 * it and reading the JSON back, so the keys are the JSON property names that Json.NET writes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MedicalManage.Common.Serialize
{
    public static class NewtonsoftJsonHelper
    {
        public static T Convert<T>(string json)
        {
            var result = JsonConvert.DeserializeObject<T>(json);
            return result;
        }

        public static Dictionary<string, object> ConvertToData(this object data)
        {
            var result = Convert<Dictionary<string, object>>(JsonConvert.SerializeObject(data));
            return result;
        }
    }
}
