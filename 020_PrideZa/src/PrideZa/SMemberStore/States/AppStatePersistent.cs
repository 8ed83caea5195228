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
        /// Returns copy of app state
        /// </summary>
        public AppStatePersistent GetShallowCopy()
        {
            //use MemberwiseClone to create a shallow copy of the object
            return MemberwiseClone() as AppStatePersistent;
        }
    }
}
