/*
 * Closes every module through the module service, disposes the current project if one is loaded,
 * and returns a fresh initial state.
 */
using SyneLin;
using PrideZa.AppAutomation;
using PrideZa.Store.States;

namespace PrideZa.Store.Actions
{
	using PrideZa.SettingsStore.SharedSettingsFactory;
	using PrideZa.Store.Services;

	/// <summary>
	/// Close current project.
	/// </summary>
	public sealed class CloseProjectAction : ProjectAction
    {
        public State CloseProject(State currentState, IModuleService moduleService)
        {
			moduleService.CloseAllModules();
			currentState.Project?.Dispose();
			return StateHelper.CreateInitialState();
        }
    }
}
