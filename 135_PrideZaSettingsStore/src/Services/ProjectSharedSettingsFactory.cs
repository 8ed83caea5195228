/*
 * Builds the application settings object for one settings directory, choosing which persistent
 * stores it holds from the concrete-setup flag and seeding missing files with defaults. A concrete
 * setup gets Solver and Concrete stores; otherwise it gets Cost and PreDesign stores. Defaults
 * come from a factory chosen by the design code. They are written through the
 * PersistentApplicationSettings instance, so they land in the same files the stores later read.
 */
namespace PrideZa.SettingsStore.Services
{
    using GALVENO;
    using CI.ApplicationSettings;
    using CI.ApplicationSettings.Concrete;
    using CI.ApplicationSettings.Cost;
    using CI.ApplicationSettings.PreDesign;
    using CI.ApplicationSettings.Solver;
    using CI.ProjectData;
    using CI.Units;
    using SyneLin.WsLibCssService;
    using PrideZa.SettingsStore.SettingsFactory;
    using PrideZa.SettingsStore.SharedSettingsFactory;
    using System.Collections.Generic;
    using static CI.ApplicationSettings.PreDesign.PDSettings;

    public class ProjectSharedSettingsFactory : ISharedSettingsFactory
    {
        // create PersistentSettings common instance for both design model and concrete setup
        public IAppSettings CreateApplicationSettings(CodeType codeType, EUnitSystem unitSystem, bool concreteSetup, string settingsDir)
        {
            // create persistent settings
            IPersistentSettings<CostSettings> costSettings = new PersistentSettings<CostSettings>(settingsDir);
            IPersistentSettings<PDSettings> pdSettings = new PersistentSettings<PDSettings>(settingsDir);

            IPersistentSettings<SolverSettings> solverSettings = new PersistentSettings<SolverSettings>(settingsDir);
            IPersistentSettings<ConcreteSettings> concreteSettings = new PersistentSettings<ConcreteSettings>(settingsDir);

            // create list of persistent settings for all persistent app settings
            List<IPersistentSettings<ISettings>> persistentSettingsList = new List<IPersistentSettings<ISettings>>();
            // Only the pair added here can later be read or written through the returned object,
            // since that object looks stores up by type in this list.
            if (concreteSetup)
            {
                persistentSettingsList.AddRange(new List<IPersistentSettings<ISettings>>()
                    {
                        solverSettings,
                        concreteSettings,
                    });
            }
            else
            {
                persistentSettingsList.AddRange(new List<IPersistentSettings<ISettings>>()
                {
                    costSettings,
                    pdSettings
                });
            }

            // create persistent app settings
            IAppSettings persistentAppSettings = new PersistentApplicationSettings(
                persistentSettingsList,
                codeType,
                concreteSetup);

            // initiate default settings if don't exist
            if (costSettings.GetSettings() == null && !concreteSetup)
            {
                // A store reports null when its file is missing or fails to deserialize, so a
                // corrupt file is also overwritten with defaults. The concreteSetup checks limit
                // seeding to the two types in the list; a type outside it would be silently
                // dropped by SetSettings.
                this.SetSettings(persistentAppSettings, SettingsType.Cost, codeType, unitSystem);
            }
            if (pdSettings.GetSettings() == null && !concreteSetup)
            {
                this.SetSettings(persistentAppSettings, SettingsType.PreDesign, codeType, unitSystem);
            }
            if (solverSettings.GetSettings() == null && concreteSetup)
            {
                this.SetSettings(persistentAppSettings, SettingsType.Solver, codeType, unitSystem);
            }
            if (concreteSettings.GetSettings() == null && concreteSetup)
            {
                this.SetSettings(persistentAppSettings, SettingsType.Concrete, codeType, unitSystem);
            }

            // return result
            return persistentAppSettings;
        }

        // Helper methods
        private ISettings SetSettings(IAppSettings persistentAppSettings, SettingsType settingsType, CodeType codeType, EUnitSystem unitSystem)
        {
            // create default settings values
            ISettings initialSettings = GetDefaultSettings(settingsType, codeType, unitSystem);

            // save initial settings to shared settings folder
            persistentAppSettings.SetSettings(initialSettings);
            return initialSettings;
        }

        /// <summary>
        /// Creates a fresh factory from the design code on every call. Only PreDesign defaults use
        /// unitSystem. Any other settings type value yields null, which SetSettings in
        /// PersistentApplicationSettings logs as an error and ignores.
        /// </summary>
        public ISettings GetDefaultSettings(SettingsType settingsType, CodeType codeType, EUnitSystem unitSystem = EUnitSystem.Metric)
        {
            ISettingsFactory factory = new SettingsFactoryCreator(codeType).CreateSettingsFactory();
            switch (settingsType)
            {
                case SettingsType.Code:
                    return factory.CreateDefaultCodeSettings();
                case SettingsType.Cost:
                    return factory.CreateDefaultCostSettings();
                case SettingsType.PreDesign:
                    return factory.CreateDefaultPDSettings(unitSystem);
                case SettingsType.Solver:
                    return factory.CreateDefaultSolverSettings();
                case SettingsType.Concrete:
                    return factory.CreateDefaultConcreteSettings();
                default:
                    return null;
            }
        }
    }
}
