/*
 * Provides one settings type's settings, optionally bypassing a cache, saves settings, and raises
 * an event when they change.
 */
using CI.ApplicationSettings;
using System;

namespace PrideZa.SettingsStore.Services
{
    public interface IPersistentSettings<out T> where T : ISettings
    {
        event EventHandler<SettingsChangeEventArgs<ISettings>> SettingsChangeEvent;
        T GetSettings(bool useCache = true);
        void SaveSettings(ISettings settings);
        SettingsType GetSettingsType();
    }
}
