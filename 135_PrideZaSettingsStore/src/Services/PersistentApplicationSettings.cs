/*
 * Routes typed settings reads and writes to a fixed list of per-type persistent stores handed in
 * at construction, and carries the design code and concrete-setup flag alongside them. GetSettings
 * and SetSettings both scan the list in order and act on the first store whose settings type
 * equals the requested one, so if the list holds two stores for the same type, only the earlier
 * one is ever used.
 */
namespace PrideZa.SettingsStore.Services
{
    using System;
    using System.Collections.Generic;
    using CI.ApplicationSettings;
    using CI.ApplicationSettings.Cost;
    using CI.ApplicationSettings.PreDesign;
    using CI.ApplicationSettings.Solver;
    using CI.ApplicationSettings.Concrete;
    using CI.ProjectData;
    using SyneLin.WsLibCssService;
    using BasicTypes;
    using PrideZa.FileLocking;
    using PrideZa.SettingsStore.SharedSettingsFactory;
    using CI.Units;
    using PrideZa.SettingsStore.SettingsFactory;
    using System.Xml.Serialization;
    using PrideZa.Diagnostics;

    public class PersistentApplicationSettings : IAppSettings
    {
        private readonly IIdeaLogger ideaLogger;

        public PersistentApplicationSettings(IList<IPersistentSettings<ISettings>> settingsList, CodeType designCode, bool concreteSetup)
        {
            ideaLogger = IdeaDiagnostics.GetLogger("prideza.settingsstore.services.persistentapplicationsettings");

            this.DesignCode = designCode;
            this.ConcreteSetup = concreteSetup;
            this.settingsList = settingsList;
        }

        public ISettings GetSettings(SettingsType settingsType)
        {
            ideaLogger.LogDebug($"method:{nameof(GetSettings)}; type '{settingsType}'");
            foreach (IPersistentSettings<ISettings> settings in settingsList)
            {
                // Returns null when no store in the list handles the type, for example Cost when
                // the list was built for a concrete setup.
                if (settings.GetSettingsType().Equals(settingsType))
                {
                    return settings.GetSettings();
                }
            }
            return null;
        }

        public void SetSettings(ISettings settings)
        {
            if (settings == null)
            {
                ideaLogger.LogError($"{nameof(PersistentApplicationSettings)}.{nameof(SetSettings)} failed - settings are null.");
                return;
            }

            ideaLogger.LogDebug($"method:{nameof(SetSettings)}; type '{settings.GetType().Name}'");
            foreach (IPersistentSettings<ISettings> appSettings in settingsList)
            {
                // The type comes from the settings object itself; if no store matches, the call
                // returns without saving anything or logging a failure.
                if (appSettings.GetSettingsType().Equals(settings.GetSettingsType()))
                {
                    appSettings.SaveSettings(settings);
                    return;
                }
            }
        }

        private IList<IPersistentSettings<ISettings>> settingsList { get; set; }

        public SyneLin.WsLibCssService.CodeType DesignCode { get; private set; }

        public bool ConcreteSetup { get; private set; }
    }
}
