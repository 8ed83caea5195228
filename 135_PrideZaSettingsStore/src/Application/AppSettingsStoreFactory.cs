/*
 * Builds the Redux settings stores the application works with, choosing the pair by the settings
 * service's setup flag. A concrete setup gets a solver and a concrete store, and any other setup
 * gets a cost and a pre-design store, so the list always holds two. Each store is created from its
 * settings type, the service's design code, a reducer bound to the same service, and an initial
 * state wrapping the settings the service returns for that type.
 */
using CI.ApplicationSettings;
using CI.ApplicationSettings.Cost;
using CI.ApplicationSettings.PreDesign;
using CI.ProjectData;
using System.Collections.Generic;
using PrideZa.SettingsStore.Reducers;
using PrideZa.SettingsStore.States;

namespace PrideZa.SettingsStore.Application
{
    public interface IAppSettingsStoreFactory
    {
        IList<ISettingsStore<ISettingsState>> CreateSettingStores(IAppSettings appSettingsService);
    }

    public class AppSettingsStoreFactory : IAppSettingsStoreFactory
    {
        public AppSettingsStoreFactory()
        {
        }

        //Each settings type has its own reducer
        public IList<ISettingsStore<ISettingsState>> CreateSettingStores(IAppSettings appSettingsService)
        {
            List<ISettingsStore<ISettingsState>> stores = new List<ISettingsStore<ISettingsState>>();
            // Stores are added in a fixed order: solver then concrete, or cost then pre-design.
            if (appSettingsService.ConcreteSetup)
            {
                // Solver settings
                stores.Add(CreateSettingsStore(SettingsType.Solver, appSettingsService));
                    
                // Concrete settings
                stores.Add(CreateSettingsStore(SettingsType.Concrete, appSettingsService));
            }
            else
            {
                // Cost settings
                stores.Add(CreateSettingsStore(SettingsType.Cost, appSettingsService));

                // Pre-design settings
                stores.Add(CreateSettingsStore(SettingsType.PreDesign, appSettingsService));
            }

            return stores;
        }

        /// <summary>
        /// Fetches the settings for the type from the service, casts them to that type's settings
        /// interface and wraps them as the store's first state. The reducer's Invoke is passed as
        /// the store's reduce function. Any other settings type yields null, but
        /// CreateSettingStores only passes the four handled here.
        /// </summary>
        private ISettingsStore<ISettingsState> CreateSettingsStore(
            SettingsType settingsType,
            IAppSettings appSettingsService
        )
        {
            switch (settingsType)
            {
                case SettingsType.Cost:
                    // The explicit cast throws if the service returns settings of another kind for
                    // this settings type.
                    var costSettings = (ICostSettings)appSettingsService.GetSettings(settingsType);
                    return new SettingsStore<CostSettingsState>(
                        settingsType,
                        appSettingsService.DesignCode,
                        new CostSettingsReducer(appSettingsService).Invoke,
                        new CostSettingsState(costSettings)
                    );
                case SettingsType.PreDesign:
                    var pdSettings = (IPDSettings)appSettingsService.GetSettings(settingsType);
                    return new SettingsStore<PDSettingsState>(
                        settingsType,
                        appSettingsService.DesignCode,
                        new PDSettingsReducer(appSettingsService).Invoke,
                        new PDSettingsState(pdSettings)
                    );
                case SettingsType.Solver:
                    var solverSettings = (CI.ApplicationSettings.Solver.ISolverSettings)appSettingsService.GetSettings(settingsType);
                    return new SettingsStore<SolverSettingsState>(
                        settingsType,
                        appSettingsService.DesignCode,
                        new SolverSettingsReducer(appSettingsService).Invoke,
                        new SolverSettingsState(solverSettings)
                    );
                case SettingsType.Concrete:
                    var concreteSettings = (CI.ApplicationSettings.Concrete.IConcreteSettings)appSettingsService.GetSettings(settingsType);
                    return new SettingsStore<ConcreteSettingsState>(
                      settingsType,
                      appSettingsService.DesignCode,
                      new ConcreteSettingsReducer(appSettingsService).Invoke,
                      new ConcreteSettingsState(concreteSettings)
                  );
                default:
                    return null;
            }
        }
    }
}
