using System;
using GALVENO.Services.NonConformity;

namespace Singletons
{
    /// <summary>
    /// The name an issue kind is known by: the full name of its class.
    /// </summary>
    internal static class SharedSlot091
    {
        internal static string Invoke(INonConformityIssue issue)
        {
            return issue.GetType().AssemblyQualifiedName;
        }
    }
}
