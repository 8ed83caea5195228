/*
 * Reducer for the non-persistent application state. It returns the incoming instance unchanged for
 * unrecognized actions; otherwise it returns a shallow copy in which only the fields touched by
 * the action are replaced.
 */
using CI.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Results;
using Redux;
using PrideZa.Store.Actions;
using PrideZa.Store.States;
using SyneLin.OpenModel.Result;
using System.Linq;
using GALVENO.Results;

namespace PrideZa.Store.Reducers
{
	/// <summary>
	/// Not persistent part of state
	/// </summary>
	internal static class AppStateNotPersistentReducer
	{
		/// <summary>
		/// Takes the whole State rather than only its non-persistent part, because opening a
		/// project needs the model storage to pick a default load.
		/// </summary>
		internal static AppStateNotPersistent Invoke(State newState, IAction action)
		{
			AppStateNotPersistent state = newState.AppStateNotPersistent;

			switch (action)
			{
				case SetDrawingSetupAction setupAction:
					state = state.GetShallowCopy();
					state.DrawingSetup = setupAction.DrawingSetup;
					break;

				case SetResultsDrawingSetupAction setupAction:
					state = state.GetShallowCopy();
					state.ResultsDrawingSetup = setupAction.ResultsDrawingSetup;
					break;

				// Opening a project resets the internal forces display to N in the positive
				// direction, labelled by value, for all results, with scale 1 and offset 0.
				case OpenProjectAction _:
					state = state.GetShallowCopy();
					state.ResultsDrawingSetup.InternalForcesSettings = new GALVENO.Results.InternalForcesSettings
					{
						Component = InternalForces1D.N,
						Direction = InternalForceDirection.Pos,
						DrawnLabel = LabelType.Value,
						Range = CheckResultsSettings.ForAll,
						Scale = 1,
						Offset = 0,
						SelectedLoad = GetLoadForInternalForcesSettings(newState)
					};
					break;

				case SetProjectSettingsAction spsAction:
					state = state.GetShallowCopy();
					state.ProjectSettingsCBT = spsAction.ProjectSettingsCBT;
					// The UI material profile follows the project type of the newly set settings.
					state.AppViewProfile = spsAction.ProjectSettingsCBT.ProjectType;
					break;

			}

			return state;
		}

		/// <summary>
		/// Order of preference is load cases, then combinations, then result classes. The test is
		/// only for null, so an empty but non-null LoadCases dictionary yields null without trying
		/// the later groups.
		/// </summary>
		private static IModelItem GetLoadForInternalForcesSettings(State state)
		{
			if (state.Storage?.LoadCases != null)
				return state.Storage.LoadCases.Values.FirstOrDefault();
			else if (state.Storage?.CombiInputs != null)
				return state.Storage.CombiInputs.Values.FirstOrDefault();
			else if (state.Storage?.ResultClasses != null)
				return state.Storage.ResultClasses.Values.FirstOrDefault();
			else
				return null;
		}
	}
}
