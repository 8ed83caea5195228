/*
 * Reducer for the pre-design settings store. It builds a new state from the given one and changes
 * it according to the action's type, passing edits to ReducerHelper and saves to the settings
 * service.
 */
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.Common.Store.Actions;
using CI.ProjectData;
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.States;
using Redux;
using System.Collections.Generic;

namespace PrideZa.SettingsStore.Reducers
{
    public class PDSettingsReducer : IAction
    {
        private readonly IAppSettings appSettingsService;

        public PDSettingsReducer(IAppSettings appSettingsService)
        {
            this.appSettingsService = appSettingsService;
        }

        public PDSettingsState Invoke(PDSettingsState state, IAction action)
        {
            var newState = new PDSettingsState(state);
            switch (action)
            {
                case SaveSettingsAction saveSettingsAction:
                    // Saving leaves the state as it is and hands its pre-design settings to the
                    // service.
                    appSettingsService.SetSettings(newState.PDSettings);
                    break;
                case UpdateSettingsAction updateSettingsAction:
                    ReducerHelper.UpdateSettings(newState, updateSettingsAction.Item);
                    break;
                case LoadSettingsAction loadSettingsAction:
                        // Because of the as-cast, settings that are not IPDSettings leave the
                        // state's settings null.
                        newState.PDSettings = loadSettingsAction.Settings as IPDSettings;               
                    break;
                case ActionSequence actionSequence:
                    // Each sub-action is applied to the result of the previous one, in order.
                    foreach (var subAction in (List<IAction>)actionSequence)
                        newState = Invoke(newState, subAction);
                    break;
            }
            return newState;
        }
    }
}
