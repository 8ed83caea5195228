/*
 * Edits a connection point through the service when built, passing the new storage and change log
 * to Set and keeping the point's id, which ToString reports.
 */
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Services;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Actions;

namespace PrideZa.SMemberStore.Actions
{
	public class EditConnectionAction : SetStorageAction
	{
		private readonly int _connectionPointId;

		public EditConnectionAction(IConnectionPoint model,
			ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			// A null model skips the service: nothing is Set and ConnectionPointId stays 0, so
			// ToString returns "0".
			if (model != null)
			{
				(ContainerStorageImmutable newEditState, States.ChangeLogger log) = service.EditConnectionPoint(model, currentStorage);

				Set(newEditState);
				Set(log);
				_connectionPointId = model.Id;
			}
		}

		/// <summary>
		/// Gets the connection point id
		/// </summary>
		public int ConnectionPointId => _connectionPointId;


		public override string ToString( )
		{
			var cpId = ConnectionPointId;
			return cpId.ToString();
		}
	}
}
