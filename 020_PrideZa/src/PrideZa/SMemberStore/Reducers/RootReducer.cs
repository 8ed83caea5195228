using CI.Common.Store.History;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Services;
using SyneLin;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Reducers
{
	/// <summary>
	/// Makes the reducer that the member app's store applies to every action.
	/// </summary>
	public static class RootReducer
	{
		public static SMemberReducers Create(IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> modelBuilderService, IStateHistory<SMemberState> stateHistory, IConnControlServiceMember connControlService, ILibEntityReposFactory libEntityReposFactory, ITelemetryService telemetryService)
		{
			return new SMemberReducers(modelBuilderService, stateHistory, connControlService, libEntityReposFactory, telemetryService);
		}
	}
}
