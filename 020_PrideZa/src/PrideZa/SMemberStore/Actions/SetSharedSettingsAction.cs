using CI.ProjectData;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Class to <see cref="SetSharedSettingsAction"/> the state
    /// </summary>
    public class SetSharedSettingsAction : IChangeModelAction
    {
        /// <summary>
        /// Held only by reference; the settings object is not copied here, so later changes to it
        /// by others are visible through this action.
        /// </summary>
        private readonly IAppSettings sharedAppSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetSharedSettingsAction"/> class.
        /// </summary>
        public SetSharedSettingsAction(IAppSettings sharedAppSettings)
        {
            // A null argument is stored as given; nothing here rejects it.
            this.sharedAppSettings = sharedAppSettings;
        }

        /// <summary>
        /// Gets the value updated by this action
        /// </summary>
        internal IAppSettings SharedAppSettings => sharedAppSettings;

        /// <summary>The settings under the name 020's AppStateReducer reads them by.</summary>
        internal IAppSettings SharedSettings => sharedAppSettings;
    }
}
