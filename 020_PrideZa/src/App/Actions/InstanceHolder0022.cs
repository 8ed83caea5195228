using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Store.Model;

namespace App.Actions
{
    /// <summary>
    /// The ids of the containers that one storage holds in another state than the other.
    /// </summary>
    internal static class InstanceHolder0022
    {
        internal static List<Guid> Invoke(ContainerStorageImmutable storage, ContainerStorageImmutable other)
        {
            // Both ways: a container that only the other storage holds (a first material added) differs too.
            return storage.GetChangedContainers(other).Union(other.GetChangedContainers(storage)).ToList();
        }
    }
}
