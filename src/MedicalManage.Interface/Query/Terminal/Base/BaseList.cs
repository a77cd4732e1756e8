/*
 * Reply that carries a list in Data together with the success flag and message.
 */
using System.Collections.Generic;
using MedicalManage.Interface.Query.Telerminal.Base;

namespace MedicalManage.Interface.Query.Terminal.Base
{
    public class BaseList<T> : ResultBase
    {
        public List<T> Data { get; set; }
    }
}
