/*
 * Carries a storage in which one edited library item has been written into the container for its
 * type, ready for a reducer to take as the new model. The constructor builds a new storage from
 * the current one, updates the matching container with the item and its default flag, then sets
 * Storage.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Store.Model;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Class to <see cref="SetModifiedMaterialItemAction"/> the state
    /// </summary>
    public sealed class SetModifiedMaterialItemAction : SetStorageAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetModifiedMaterialItemAction"/> class.
        /// </summary>
        public SetModifiedMaterialItemAction(IModelItem item, ContainerStorageImmutable currentStorage)
        {
            var storage = new ContainerStorageImmutable(currentStorage);

            // Only materials, cross-sections and bolt assemblies match; any other item leaves the
            // new storage without an update.
            switch (item)
            {
                case IMaterial material:
                    storage.GetContainer<IMaterial>().UpdateItem(material, material.IsDefault());
                    break;
                case ICrossSection crossSection:
                    storage.GetContainer<ICrossSection>().UpdateItem(crossSection, crossSection.IsDefault());
                    break;
                case IBoltAssembly boltAssembly:
                    storage.GetContainer<IBoltAssembly>().UpdateItem(boltAssembly, boltAssembly.IsDefault());
                    break;
            }

            // Set even when no case matched.
            Storage = storage;
        }
    }
}
