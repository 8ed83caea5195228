/*
 * Builds the application settings service for a design code, unit system and root project folder,
 * and for whether the project contains Rc material.
 */
using CI.ApplicationSettings;
using CI.ProjectData;
using CI.Units;
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.Services;

namespace PrideZa.SettingsStore.SharedSettingsFactory
{
    public interface ISharedSettingsFactory
    {
        IAppSettings CreateApplicationSettings(CodeType designCode, EUnitSystem unitSystem, bool containsRcMaterial, string rootProjectFolder);
    }
}
