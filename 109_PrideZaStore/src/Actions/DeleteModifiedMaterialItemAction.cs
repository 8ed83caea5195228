using System.Collections.Immutable;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin;
using PrideZa.Store.Model;
using System.Collections.Generic;
using System.Linq;


namespace PrideZa.Store.Actions
{
	/// <summary>
	/// Delete modified material items from a structure model
	/// </summary>
	public sealed class DeleteModifiedMaterialItemAction : SetStorageAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DeleteModifiedMaterialItemAction"/> class.
		/// </summary>
		/// <param name="item">Item to delete</param>
        /// <param name="currentStorage">Current storage</param>
        public DeleteModifiedMaterialItemAction(IModelItem item, ContainerStorageImmutable currentStorage)
        {
			// Works on a copy, so the passed storage keeps the item.
			var newStorage = new ContainerStorageImmutable(currentStorage);

            // Items of other types are ignored and the result equals the copy. GetContainer is
            // used without a check, so the container must exist.
            if (item is IMaterial material)
            {
                newStorage.GetContainer<IMaterial>().Remove(material.Id);
            }
            else if (item is ICrossSection cross)
            {
				newStorage.GetContainer<ICrossSection>().Remove(cross.Id);
            }
            else if (item is IBoltAssembly bolt)
            {
                newStorage.GetContainer<IBoltAssembly>().Remove(bolt.Id);
            }

            this.Storage = newStorage;          
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteModifiedMaterialItemAction"/> class.
        /// </summary>
        /// <param name="items">Materials to delete</param>
        /// <param name="currentStorage">Current storage</param>
        public DeleteModifiedMaterialItemAction(IList<IMaterial> items, ContainerStorageImmutable currentStorage)
        {
            var newStorage = new ContainerStorageImmutable(currentStorage);

            // Guard is redundant for an empty list; the result is then an unchanged copy.
            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    if (item is IMaterial material)
                    {
                        newStorage.GetContainer<IMaterial>().Remove(material.Id);
                    }
                }
            }

            this.Storage = newStorage;
        }
    }
}
