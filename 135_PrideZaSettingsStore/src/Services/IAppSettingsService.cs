using CI.ApplicationSettings;
using CI.Units;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SettingsStore.Services
{
  /// <summary>
  /// Templates are grouped by settings type and code; current settings live per project and are
  /// cached until ResetCache.
  /// </summary>
  public interface IAppSettingsService
  {
    event EventHandler<SettingsChangeEventArgs> SettingsChangeEvent;

    void ResetCache();

    IList<ISettings> CreateDefaultSettings(SettingsType settingsType, CodeType codeType);

    void CreateSettingsTemplate(ISettings settings, SettingsType settingsType, CodeType codeType, string templateName);

    void RenameSettingsTemplate(SettingsType settingsType, CodeType codeType, string oldTemplateName, string newTemplateName, bool isDefault);

    /// <summary>
    /// Throws FileNotFoundException when neither the cache nor the project file holds the settings.
    /// </summary>
    ISettings GetSettings(SettingsType settingsType);

    /// <summary>
    /// Returns null, not an empty list, when the template folder cannot be read.
    /// </summary>
    IList<SettingsTemplate> GetSettingsTemplates(SettingsType settingsType, CodeType codeType);

    /// <summary>
    /// Returns the template location this service was built with.
    /// </summary>
    object GetSource();

    /// <summary>
    /// Save settings, regardings if exists
    /// </summary>
    /// <param name="settings">Settings to be saved</param>
    void SaveSettings(ISettings settings, bool overwrite = false);
    /// <summary>
    /// Initialize app settings service
    /// </summary>
    void InitializeAppSettings(SettingsType settingsType, CodeType codeType, EUnitSystem unitSystem = EUnitSystem.Default);
    /// <summary>
    /// Delete settings template    
    /// </summary>
    /// <param name="settingsType">SettingsType</param>
    /// <param name="codeType">Code</param>
    /// <param name="templateName">Template name</param>
    void DeleteSettingsTemplate(SettingsType settingsType, CodeType codeType, string templateName);

    /// <summary>
    /// Set settings as default
    /// </summary>
    void SetSettingsTemplateAsDefault(SettingsType settingsType, CodeType codeType, string templateName);

    /// <summary>
    /// Get settings from template
    /// </summary>
    ISettings GetSettingsFromTemplate(SettingsType settingsType, CodeType codeType, string templateName);
  }
}
