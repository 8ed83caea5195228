using System;

namespace SyneLin.Common
{
    /// <summary>Marks an interface that a Ws service exposes to clients.</summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class WsServiceInterfaceAttribute : Attribute
    {
    }
}
