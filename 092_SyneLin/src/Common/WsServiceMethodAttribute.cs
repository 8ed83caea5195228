using System;

namespace SyneLin.Common
{
    /// <summary>Marks a method of a Ws service interface that clients may call.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class WsServiceMethodAttribute : Attribute
    {
    }
}
