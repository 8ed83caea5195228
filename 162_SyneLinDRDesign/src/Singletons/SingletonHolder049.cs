using System;

namespace Singletons
{
    /// <summary>
    /// The type of an issue from its type handle.
    /// </summary>
    internal static class SingletonHolder049
    {
        internal static Type GetIssueType(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }
    }
}
