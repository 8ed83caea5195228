/*
 * Builds a storage action whose storage is worked out when it is constructed: the structural model
 * service returns a new immutable storage with the result class added to the substructure.
 */
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	public sealed class AddResultClassToSubStructureAction : SetStorageAction
	{
		public AddResultClassToSubStructureAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass)
		{
			this.Storage = service.AddResultClassToSubStructure(currentStorage, subStructure, resultClass);
		}
	}
}
