using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Store.Model;
using System.Collections.Generic;

namespace PrideZa.Store.Actions
{
    /// <summary>
    /// Set modified material items in a structure model
    /// </summary>
    public sealed class SetModifiedModelItemAction : SetStorageAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetModifiedModelItemAction"/> class.
        /// </summary>
        /// <param name="item">Modified item</param>
        /// <param name="currentStorage">Current storage</param>
        public SetModifiedModelItemAction(IModelItem item, ContainerStorageImmutable currentStorage)
        {
            // Works on a copy; AddWithId stores the item under its own id, replacing any entry
            // with that id.
            var newStorage = new ContainerStorageImmutable(currentStorage);

            // Only materials, cross-sections and bolt assemblies are stored; other items yield an
            // unchanged copy.
            if (item is IMaterial material)
            {
                newStorage.GetContainer<IMaterial>().AddWithId(material, material.Id);
            }
            else if (item is ICrossSection cross)
            {                
                newStorage.GetContainer<ICrossSection>().AddWithId(cross, cross.Id);
            }
            else if(item is IBoltAssembly bolt)
            {
                newStorage.GetContainer<IBoltAssembly>().AddWithId(bolt, bolt.Id);
            }

            this.Storage = newStorage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetModifiedModelItemAction"/> class.
        /// </summary>
        /// <param name="items">Modified materials</param>
        /// <param name="currentStorage">Current storage</param>
        public SetModifiedModelItemAction(IList<IMaterial> items, ContainerStorageImmutable currentStorage)
        {
            var newStorage = new ContainerStorageImmutable(currentStorage);

            // An empty list yields an unchanged copy. The containers must exist, since
            // GetContainer is not checked.
            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    if (item is IMaterial material)
                    {
                        newStorage.GetContainer<IMaterial>().AddWithId(material, material.Id);
                    }
                }
            }

            this.Storage = newStorage;
        }
    }
}
