using CI.ProjectData;
using Redux;

namespace PrideZa.SettingsStore.Reducers
{
    using System.Collections.Generic;
    using Actions;
    using CI.Common.Store.Actions;
    using States;

    public class CostSettingsReducer : IAction
    {
        /// <summary>
        /// Application settings service 
        /// </summary>
        private readonly IAppSettings appSettingsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="CostSettingsReducer" /> class.
        /// </summary>
        /// <param name="appSettingsService">Application settings service provided to reducer.</param>
        public CostSettingsReducer(IAppSettings appSettingsService)
        {
            this.appSettingsService = appSettingsService;
        }

        /// <summary>
        /// Invokes the specified state.
        /// </summary> 
        public CostSettingsState Invoke(CostSettingsState state, IAction action)
        {
            CostSettingsState clone = new CostSettingsState(state);

            // Cost actions
            if (action is SaveSettingsAction)
            {
                // Save settings
                appSettingsService.SetSettings(clone.CostSettings);
                return clone;
            }

            // Cost actions
            if (action is UpdateSettingsAction)
            {
                // Update settings
                ReducerHelper.UpdateSettings(clone, ((UpdateSettingsAction)action).Item, ((UpdateSettingsAction)action).ActionType);
                return clone;
            }

            if (action is LoadSettingsAction)
            {
                // Load settings
                clone.CostSettings = (CI.ApplicationSettings.Cost.ICostSettings)(((LoadSettingsAction)action).Settings);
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
