using CI.Common.Store.History;
using PrideZa;
using PrideZa.AppAutomation;
using PrideZa.Store.Reducers;
using PrideZa.Store.Services;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>
	/// Makes the reducer that the application's store applies to every action.
	/// </summary>
	internal static class MiddlewareProvider
	{
		/// <summary>The store's reducer, recording undo history and driving the connection application.</summary>
		public static Reducer ReducerWrap(IStateHistory<State> stateHistory, IModuleService moduleService, ILibEntityReposFactory libEntityReposFactory, IConnControlService connControlService)
		{
			return new Reducer(stateHistory, moduleService, libEntityReposFactory, connControlService);
		}
	}
}
