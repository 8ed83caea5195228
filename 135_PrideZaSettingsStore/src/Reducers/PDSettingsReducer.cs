using CI.ProjectData;
using Redux;

namespace PrideZa.SettingsStore.Reducers
{
    using System.Collections.Generic;
    using Actions;
    using CI.Common.Store.Actions;
    using States;

    public class PDSettingsReducer : IAction
    {
        /// <summary>
        /// Application settings service 
        /// </summary>
        private readonly IAppSettings appSettingsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDSettingsReducer" /> class.
        /// </summary>
        /// <param name="appSettingsService">Application settings service provided to reducer.</param>
        public PDSettingsReducer(IAppSettings appSettingsService)
        {
            this.appSettingsService = appSettingsService;
        }

        /// <summary>
        /// Invokes the specified state.
        /// </summary> 
        public PDSettingsState Invoke(PDSettingsState state, IAction action)
        {
            PDSettingsState clone = new PDSettingsState(state);

            // Pd actions
            if (action is SaveSettingsAction)
            {
                // Save settings
                appSettingsService.SetSettings(clone.PDSettings);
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
                clone.PDSettings = (CI.ApplicationSettings.PreDesign.IPDSettings)(((LoadSettingsAction)action).Settings);
                return clone;
            }

            // Is sequence 
            if (action is ActionSequence)
            {
                foreach (IAction sequenceAction in (List<IAction>)action)
                {
                    clone = this.Invoke(clone, sequenceAction);
                }

                return clone;
            }

            return state;
        }
    }
}
