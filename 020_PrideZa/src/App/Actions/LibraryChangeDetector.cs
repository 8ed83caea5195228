/*
 * Decides whether two storage snapshots differ in library data: a Guid list derived from both is
 * tested against the material, cross-section and bolt-assembly types in that order, and the first
 * match returns true.
 */
using System;
using System.Collections.Generic;
using CI.StructuralElements;
using PrideZa.Store.Model;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using System;

    internal static class LibraryChangeDetector
    {
        internal static bool HasLibraryChanges(PrideZa.Store.Model.ContainerStorageImmutable oldStorage, PrideZa.Store.Model.ContainerStorageImmutable newStorage)
        {
            // When == holds for the two storages, false is returned before any Guid list is built.
            if (oldStorage == newStorage)
            {
                return false;
            }

            List<Guid> list = InstanceHolder0022.Invoke(oldStorage, newStorage);
            if (StaticHolder32.Invoke(list, InstanceHolder071.Invoke(typeof(IMaterial))))
            {
                return true;
            }

            if (StaticHolder32.Invoke(list, InstanceHolder071.Invoke(typeof(ICrossSection))))
            {
                return true;
            }

            if (StaticHolder32.Invoke(list, InstanceHolder071.Invoke(typeof(IBoltAssembly))))
            {
                return true;
            }

            return false;
        }
    }
}
