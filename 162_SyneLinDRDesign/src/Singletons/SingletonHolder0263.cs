using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// The number of items in a collection.
    /// </summary>
    internal static class SingletonHolder0263
    {
        internal static int GetCount<T>(ICollection<T> items)
        {
            return items.Count;
        }
    }
}
