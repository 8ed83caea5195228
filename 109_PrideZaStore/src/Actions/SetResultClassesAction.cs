/*
 * Applies a whole result-class edit in one step. Edited and created result classes, plus the ids
 * of deleted ones, go to the service, and the action keeps the storage it returns.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using SyneLin.OpenModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	public class SetResultClassesAction : SetStorageAction
    {
        public SetResultClassesAction(IEnumerable<IResultClass> editedRC, IEnumerable<IResultClass> createdRC, List<int> deletedRC, ContainerStorageImmutable currentStorage, IStructuralModelService service)
        {
            Storage = service.UpdateResultClasses(editedRC, createdRC, deletedRC, currentStorage, service);
        }
    }
}
