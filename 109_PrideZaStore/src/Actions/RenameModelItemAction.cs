/*
 * Renames a model item by building a new immutable storage from the given one and adding to it a
 * shallow copy of the item that carries the new name, under the item's existing id.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.Store.Model;

namespace PrideZa.Store.Actions
{
	public sealed class RenameModelItemAction : SetStorageAction
    {
        public RenameModelItemAction(IContainerStorage storage, IModelItem item, string newName)
        {
            Storage = new ContainerStorageImmutable(storage);
            // The copy takes the new name, so the item that was passed in keeps its old one.
            IModelItem newItem = ModelItemHelper.CreateShallowCopy2<IModelItem>(item);
            newItem.Name = newName;
            // This step handles only connection points and substructures, and other item types are
            // not added here.
            if (newItem is IConnectionPoint cp)
            { 
                Storage.GetContainer<IConnectionPoint>().AddWithId(cp, cp.Id);
            }
            else if (newItem is ISubStructure ss)
            { 
                Storage.GetContainer<ISubStructure>().AddWithId(ss, ss.Id); 
            }
        }
    }
}
