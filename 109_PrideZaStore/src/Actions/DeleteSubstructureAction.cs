/*
 * Builds a storage action that asks the service, at construction, for the storage left after
 * deleting the given substructures, and keeps their ids for ToString.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;


namespace PrideZa.Store.Actions
{
	public sealed class DeleteSubstructureAction : SetStorageAction
    {
        public DeleteSubstructureAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, IEnumerable<ISubStructure> substructure)
        {
            Storage = service.DeleteSubStructure(currentStorage, substructure);
            // ToArray takes the ids at construction, so later reads and ToString do not enumerate
            // the caller's sequence again.
            SubStructureId = substructure.Select(s => s.Id).ToArray();
        }

        internal IEnumerable<int> SubStructureId { get; }

        public override string ToString()
        {
            // Ids 4 and 9 give "4,9".
            return string.Join(",", SubStructureId);
        }
    }
}
