using CI.ApplicationSettings;
using System;


namespace PrideZa.SettingsStore.Services
{
    /// <summary>
    /// Represents data related to the event when application settings are changed.
    /// </summary>
    /// <typeparam name="T">The type of settings.</typeparam>  
    public class SettingsChangeEventArgs<T> : EventArgs where T : ISettings
    {
        /// <summary>
        /// Constructs a new event data instance.
        /// </summary>
        /// <param name="settings">The changed settings.</param>
        public SettingsChangeEventArgs(T settings)
        {
            // The same object that was saved and cached is passed on, so handlers must not change
            // it.
            this.Settings = settings;
        }

        /// <summary>
        /// Gets the changed settings.
        /// </summary>
        public T Settings { get; }
    }
}
