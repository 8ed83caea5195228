/*
 * Wraps an edit of load combinations as a storage action: the service applies the edited
 * combination inputs to the current storage, and the action keeps the storage it returns.
 */
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using SyneLin.OpenModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;


namespace PrideZa.Store.Actions
{
	public class EditCombinationAction : SetStorageAction
    {
        public EditCombinationAction(IEnumerable<ICombiInput> editedCombi, ContainerStorageImmutable currentStorage, IStructuralModelService service)
        {
            Storage = service.UpdateCombinationClasses(editedCombi, currentStorage, service);
        }
    }
}
