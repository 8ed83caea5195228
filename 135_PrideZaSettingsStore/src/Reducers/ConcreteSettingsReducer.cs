/*
 * Reduces a ConcreteSettingsState by action type. Save passes the current concrete settings to the
 * application settings service, and update delegates to ReducerHelper. Load replaces the settings
 * with the action's payload cast to the concrete interface, and a sequence runs its actions
 * through Invoke recursively.
 */
using CI.ProjectData;
using Redux;

namespace PrideZa.SettingsStore.Reducers
{
    using System.Collections.Generic;
    using Actions;
    using CI.Common.Store.Actions;
    using States;

    public class ConcreteSettingsReducer : IAction
    {
        /// <summary>
        /// Application settings service 
        /// </summary>
        private readonly IAppSettings appSettingsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteSettingsReducer" /> class.
        /// </summary>
        public ConcreteSettingsReducer(IAppSettings appSettingsService)
        {
            this.appSettingsService = appSettingsService;
        }

        /// <summary>
        /// Invokes the specified state.
        /// </summary> 
        public ConcreteSettingsState Invoke(ConcreteSettingsState state, IAction action)
        {
            // Recognised actions work on and return this copy, which leaves the caller's state
            // object untouched.
            ConcreteSettingsState clone = new ConcreteSettingsState(state);

            // Concrete actions
            if (action is SaveSettingsAction)
            {
                // Save settings
                appSettingsService.SetSettings(clone.ConcreteSettings);
                return clone;
            }

            if (action is UpdateSettingsAction)
            {
                // Update settings
                ReducerHelper.UpdateSettings(clone, ((UpdateSettingsAction)action).Item);
                return clone;
            }

            if (action is LoadSettingsAction)
            {
                // Load settings
                clone.ConcreteSettings = (CI.ApplicationSettings.Concrete.IConcreteSettings)(((LoadSettingsAction)action).Settings);
                return clone;
            }

            // Is sequence 
            if (action is ActionSequence)
            {
                // Actions in the sequence are applied in order, each to the state returned by the
                // previous one.
                foreach (IAction sequenceAction in (List<IAction>)action)
                {
                    clone = this.Invoke(clone, sequenceAction);
                }

                return clone;
            }

            // An unrecognised action returns the incoming instance, not the copy.
            return state;
        }
    }
}
