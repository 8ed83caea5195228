/*
 * Builds a copy of the given storage in which every 1D element of the changed design member's 1D
 * members gets the new Y and Z eccentricities at both ends. It also records that design member as
 * the item to select.
 */
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using GALVENO.StructModel.Structure.Geometry;
using CI.DataModel;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.Common.CheckMember;
using PrideZa.Store.States;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
    public class EccentricityChangedAction : SetStorageAction
    {
        internal SelectedItem SelectedItem { get; }

        public EccentricityChangedAction(IDesignMember changedDm, double newEccentricityY, double newEccentricityZ, ContainerStorageImmutable storage)
        {
            // The copy leaves the caller's storage untouched. If the copy has no IElement1D
            // container, Storage is left as a plain copy and SelectedItem stays null.
            Storage = new ContainerStorageImmutable(storage);
			if (Storage.TryGetContainer(out IContainer<IElement1D> container))
			{
				var elements = changedDm.Members.OfType<IMember1D>().SelectMany(m => m.Elements1D);
                var dict = new Dictionary<int, IElement1D>();
				foreach (var item in elements)
                {
					IElement1D newElement1D = ModelItemHelper.CreateShallowCopy2(item);
					// The shallow copy is edited instead of the stored element, and it takes the
					// original's Id so it is stored under the same key.
					newElement1D.Id = item.Id;

                    newElement1D.EccentricityBeginY = newEccentricityY;
                    newElement1D.EccentricityEndY = newEccentricityY;
                    newElement1D.EccentricityBeginZ = newEccentricityZ;
                    newElement1D.EccentricityEndZ = newEccentricityZ;

					// Dictionary.Add throws if two members yield an element with the same Id.
					dict.Add(item.Id, newElement1D);
                }

                foreach (var item in dict.Values)
                {
                    container.AddWithId(item, item.Id);
                }

                this.SelectedItem = new SelectedItem(changedDm.Id, changedDm.GetType(), "");
            }
        }
    }
}
