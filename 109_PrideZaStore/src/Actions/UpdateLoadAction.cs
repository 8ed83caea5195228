/*
 * Updates loads on the chosen items through the service, then refreshes the connection data of the
 * affected connection points against the new storage.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.OpenModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	public class UpdateLoadAction : SetStorageAction
	{
		public UpdateLoadAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, IEnumerable<IModelItem> itemsToUpdate, IIdeaProject project, IConnProjectCreator conProjectCreator)
		{
			Storage = service.UpdateLoad(currentStorage, itemsToUpdate, project);

			// The filtered list is built once, so the Exists check for each stored point does not
			// run the filter again.
			var connections = itemsToUpdate.OfType<IConnectionPoint>().ToList();
			// This runs after Storage is assigned because the creator receives the updated
			// storage. Only stored points whose id matches an updated connection point are passed
			// on.
			Storage.ConnectionPoints.Values.ToList().ForEach(cp =>
			{
				if (connections.Exists(con => con.Id == cp.Id))
					conProjectCreator.CreateIdeaConInConnectionPoint(project, Storage, cp, true);
			});
		}
	}
}
