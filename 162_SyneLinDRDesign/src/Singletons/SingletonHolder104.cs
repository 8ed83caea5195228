using System;

namespace Singletons
{
    /// <summary>
    /// One of the purposes that the DR 2D model's nonconformity setup excludes.
    /// </summary>
    internal static partial class SingletonHolder104
    {
        // What this holder stands for is in no file: it takes nothing, so it gives its type's default.
        internal static Guid Invoke()
        {
            return default(Guid);
        }
    }
}
