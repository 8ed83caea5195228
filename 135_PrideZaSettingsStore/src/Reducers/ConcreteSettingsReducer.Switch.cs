/*
 * Reducer for the concrete settings store. It builds a new state from the given one and changes it
 * according to the action's type, passing edits to ReducerHelper and saves to the settings
 * service.
 */
using CI.ApplicationSettings;
using CI.ApplicationSettings.Concrete;
using CI.Common.Store.Actions;
using CI.ProjectData;
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.States;
using Redux;
using System.Collections.Generic;

namespace PrideZa.SettingsStore.Reducers
{
    public class ConcreteSettingsReducer : IAction
    {
        private readonly IAppSettings appSettingsService;

        public ConcreteSettingsReducer(IAppSettings appSettingsService)
        {
            this.appSettingsService = appSettingsService;
        }

        public ConcreteSettingsState Invoke(ConcreteSettingsState state, IAction action)
        {
            var newState = new ConcreteSettingsState(state);

            switch (action)
            {
                case SaveSettingsAction saveSettingsAction:
                    // Saving leaves the state as it is and hands its concrete settings to the
                    // service.
                    appSettingsService.SetSettings(newState.ConcreteSettings);
                    break;
                case UpdateSettingsAction updateSettingsAction:
                    ReducerHelper.UpdateSettings(newState, updateSettingsAction.Item);
                    break;
                case LoadSettingsAction loadSettingsAction:
                    // Because of the as-cast, settings that are not IConcreteSettings leave the
                    // state's settings null.
                    newState.ConcreteSettings = loadSettingsAction.Settings as IConcreteSettings;
                    break;
                case ActionSequence actionSequence:
                    // Each sub-action is applied to the result of the previous one, as if its
                    // actions had been dispatched in order.
                    foreach (var subAction in (List<IAction>)actionSequence)
                        newState = Invoke(newState, subAction);
                    break;
            }
            return newState;
        }
    }
}
