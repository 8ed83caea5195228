using System;
using System.Collections.Generic;

namespace App.Actions
{
    /// <summary>
    /// Whether the list of container ids holds the id.
    /// </summary>
    internal static class StaticHolder32
    {
        internal static bool Invoke(List<Guid> containerIds, Guid containerId)
        {
            return containerIds.Contains(containerId);
        }
    }
}
