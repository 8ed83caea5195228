using System;

namespace SyneLin.Common
{
    /// <summary>
    /// Names one type a Ws service module registers, with its instance name; IsWsPipe is false for
    /// a type the module keeps for itself and clients do not call through the pipe.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class WsServiceModuleItemAttribute : Attribute
    {
        public WsServiceModuleItemAttribute(Type type)
        {
            Type = type;
            IsWsPipe = true;
        }

        public Type Type { get; private set; }

        public string InstanceName { get; set; }

        public bool IsWsPipe { get; set; }
    }
}
