using CI.ProjectData;

namespace PrideZa.SMemberStore.States
{
    /// <summary>
    /// Holds the application settings. Its setter is internal, so code outside the assembly can
    /// only read them.
    /// </summary>
    public sealed class AppStatePersistent : IAppStatePersistent
    {
        private IAppSettings appSettings;
        /// <summary>
        /// Gets Application settings
        /// </summary>
        public IAppSettings AppSettings
        {
            get
            {
                return appSettings;
            }

            internal set
            {
                appSettings = value;
            }
        }


        /// <summary>
        /// The settings under the name 020's SMemberReducers hands them on by.
        /// </summary>
        public IAppSettings Settings => AppSettings;

        /// <summary>
        /// The project that the last project action brought (020's AppStateReducer).
        /// </summary>
        public ProjectReferenceInfo ProjectReferenceInfo { get; private set; }

        /// <summary>A copy for 020's AppStateReducer to change.</summary>
        public AppStatePersistent Copy() => GetShallowCopy();

        public void EnsureProjectReferenceInfo(ProjectReferenceInfo projectReferenceInfo)
        {
            ProjectReferenceInfo = projectReferenceInfo;
        }

        public void EnsureSharedSettings(IAppSettings sharedSettings)
        {
            AppSettings = sharedSettings;
        }

        /// <summary>
        /// Returns copy of app state
        /// </summary>
        public AppStatePersistent GetShallowCopy()
        {
            //use MemberwiseClone to create a shallow copy of the object
            return MemberwiseClone() as AppStatePersistent;
        }
    }
}
