using System;
using GALVENO.Services.NonConformity;

namespace Singletons
{
    /// <summary>
    /// The purpose of a non-conformity: the Guid of its issue kind.
    /// </summary>
    internal static class SingletonHolder0752
    {
        internal static Guid Invoke(INonConformity nonconformity)
        {
            return nonconformity.Purpose;
        }
    }
}
