using System;

namespace SyneLin.Common
{
    /// <summary>
    /// Marks a class whose instances travel between the services as <see cref="WsDataRecord"/> values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public class WsDataRecordAttribute : Attribute
    {
    }
}
