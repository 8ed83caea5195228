/*
 * Event data that carries the ISettings object which SaveSettings has just written and cached.
 */
using System;

namespace PrideZa.SettingsStore.Services
{
  public class SettingsChangeEventArgs : EventArgs
  {
    public SettingsChangeEventArgs(CI.ApplicationSettings.ISettings settings)
    {
      this.Settings = settings;
    }

    public CI.ApplicationSettings.ISettings Settings { get; }
  }
}
