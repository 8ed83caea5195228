/*
 * Store state holding the settings service. It starts null and the reducer fills it when a project
 * is created or opened.
 */
using PrideZa.SettingsStore.Services;
using PrideZa.Store.Model;
using PrideZa.Store.Reducers;
using Redux;

namespace PrideZa.Store.States
{
   public sealed class AppSettingsState
   { 
      public IAppSettingsService? AppSettings { get; internal set; }
   }
}
