using System;

namespace SyneLin.Common
{
    /// <summary>Marks a class that registers a Ws service's interfaces (an <see cref="IWsServiceModule"/>).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WsServiceModuleAttribute : Attribute
    {
    }
}
