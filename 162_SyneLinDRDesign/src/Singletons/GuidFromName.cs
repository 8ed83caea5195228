using System;

namespace Singletons
{
    /// <summary>
    /// The purpose Guid of the issue class named: the Guid of that class, as the issues' own
    /// GetMyGuid gives it; a name that no loaded class bears gives the empty Guid.
    /// </summary>
    internal static class GuidFromName
    {
        internal static Guid Invoke(string typeName)
        {
            Type type = typeName == null ? null : Type.GetType(typeName, false);
            return type == null ? Guid.Empty : type.GUID;
        }
    }
}
