/*
 * Runs the service's add-connection-point call inside the constructor, so the action holds its
 * result once built: the first tuple item becomes the new id and the other two go to Set.
 */
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Actions;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class AddConnectionPointAction : SetStorageAction
	{
		private readonly int _newConnectionPointId;

		public AddConnectionPointAction(CreateConnectionPointParameters param,
			ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			// Any exception from the service leaves the constructor, so no half-built action is
			// returned.
			var result = service.AddConnectionPoint(param, currentStorage);
			_newConnectionPointId = result.Item1;
			Set(result.Item2);
			Set(result.Item3);
		}

		/// <summary>
		/// Gets the new connection point id
		/// </summary>
		public int NewConnectionPointId => _newConnectionPointId;
	}
}
