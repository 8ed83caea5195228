using CI.ProjectData;

namespace PrideZa.Store.States
{
    /// <summary>
    /// Persistent application state.
    /// </summary>
    public sealed class AppStatePersistent : IAppStatePersistent
    {
        public IAppSettings AppSettings { get; internal set; }

        /// <summary>
        /// Creates new instance with same parameters as this instance
        /// </summary>
        /// <returns>Shallow copy of this instance</returns>
        public AppStatePersistent GetShallowCopy()
        {
            // Shallow copy: AppSettings is shared with the source until it is replaced.
            return this.MemberwiseClone() as AppStatePersistent;
        }
    }
}
