/*
 * Builds a storage action whose storage is worked out when it is constructed: the structural model
 * service returns a new immutable storage with the result class removed from the substructure.
 */
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	public sealed class RemoveResultClassFromSubStructureAction : SetStorageAction
	{
		public RemoveResultClassFromSubStructureAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass)
		{
			this.Storage = service.RemoveResultClassFromSubStructure(currentStorage, subStructure, resultClass);
		}
	}
}
