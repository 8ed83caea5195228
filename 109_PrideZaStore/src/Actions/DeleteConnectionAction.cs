/*
 * Builds a storage action that asks the service, at construction, for the storage left after
 * deleting the given connection points, and keeps their ids so ToString can list them.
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
	public sealed class DeleteConnectionAction : SetStorageAction
    {
        public DeleteConnectionAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, IEnumerable<IConnectionPoint> connectionPoints)
        {
            Storage = service.DeleteConnection(currentStorage, connectionPoints);
            ConnectionPointId = connectionPoints.Select(i => i.Id);
        }

        internal IEnumerable<int> ConnectionPointId { get; }

        public override string ToString()
        {
            // The ids are joined with commas: ids 3 and 7 give "3,7", and an empty input gives an
            // empty string.
            return string.Join(",", ConnectionPointId);
        }
    }
}
