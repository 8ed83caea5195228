/*
 * Maintains one XML config file per settings type and design code that lists the known settings
 * templates and marks which of them is the default. Each public operation reads the list through
 * GetSettingTemplateDefaults, changes it in memory and writes the whole list back through
 * SettingsTemplatesIOHelper, replacing the file. A missing or unreadable file reads as null:
 * UpdateDefaultTemplatesConfigFile then starts a fresh file, while rename and delete leave the
 * disk untouched. AddSettingsTemplateInfo and SetSettingsTemplateInfoAsDefault match the action
 * signature that UpdateDefaultTemplatesConfigFile takes.
 */
namespace PrideZa.SettingsStore.Services_Refactor
{
    using CI.ProjectData;
    using PrideZa.Diagnostics;
    using PrideZa.SettingsStore.BasicTypes;
    using PrideZa.SettingsStore.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using static CI.ApplicationSettings.PreDesign.PDSettings;

    public class SettingsTemplatesConfigHandler
    {
        private readonly IIdeaLogger ideaLogger;

        private const string TEMPLATE_SETTINGS_CONFIG_FILE_NAME = "defaults.ideaSettingsConfig";
        private string templateDir;
        private ISettingsTemplatesIOHelper settingsTemplatesIOHelper;

        public SettingsTemplatesConfigHandler(string templateDir)
        {
            ideaLogger = IdeaDiagnostics.GetLogger("prideza.settingsstore.services_refactor.settingstemplatesconfighandler");

            this.templateDir = templateDir;
            this.settingsTemplatesIOHelper = new SettingsTemplatesIOHelper();
        }

        /// <summary>
        /// Applies action to the stored list and saves the result. With no readable list the action
        /// is skipped, and the file is written with settingsTemplateInfo alone, whatever action was
        /// given. Example: with stored [A (default), B] and item C,
        /// SetSettingsTemplateInfoAsDefault leaves A and B with IsDefault false and C still absent,
        /// while AddSettingsTemplateInfo gives [A, B, C].
        /// </summary>
        public void UpdateDefaultTemplatesConfigFile(CI.ApplicationSettings.SettingsType settingsType, SyneLin.WsLibCssService.CodeType codeType, SettingsTemplateConfigItem settingsTemplateInfo, Action<List<SettingsTemplateConfigItem>, SettingsTemplateConfigItem> action)
        {
            ideaLogger.LogDebug($"method:{nameof(UpdateDefaultTemplatesConfigFile)}; type of settings = '{settingsType}', codeType = {codeType}, settingsTemplateInfoName = {settingsTemplateInfo.Name}, isDefault = {action.Method.Name}");

            List<SettingsTemplateConfigItem> templatesList = GetSettingTemplateDefaults(settingsType, codeType);
            string filePath = GetDefaultTemplateConfigFilePath(settingsType, codeType);

            // create new config file
            if (templatesList == null)
            {
                settingsTemplatesIOHelper.SerializeData(new List<SettingsTemplateConfigItem>() { settingsTemplateInfo }, filePath);
                return;
            }

            // modify existing config file
            if (System.IO.File.Exists(filePath))
            {
                templatesList = new List<SettingsTemplateConfigItem>();
                using (var fs = new PrideZa.FileLocking.ExclusiveFileStream(filePath, System.IO.FileMode.OpenOrCreate))
                {
                    var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<SettingsTemplateConfigItem>));
                    templatesList = (List<SettingsTemplateConfigItem>)xmlSerializer.Deserialize(fs);
                    action(templatesList, settingsTemplateInfo);
                }
                settingsTemplatesIOHelper.SerializeData(templatesList, filePath);
            }
        }

        public void AddSettingsTemplateInfo(List<SettingsTemplateConfigItem> data, SettingsTemplateConfigItem item)
        {
            // Names are the key: an item whose name is already present is not added, so the
            // existing entry and its IsDefault value stay as they were.
            SettingsTemplateConfigItem searchResult = data.Find(d => d.Name == item.Name);
            if (searchResult == null)
                data.Add(item);
        }

        public void SetSettingsTemplateInfoAsDefault(List<SettingsTemplateConfigItem> data, SettingsTemplateConfigItem item)
        {
            // Sets IsDefault on every entry, so each entry named like item becomes default and all
            // others are cleared; when none matches, no entry is default.
            foreach (SettingsTemplateConfigItem settingsTemplateInfo in data)
            {
                settingsTemplateInfo.IsDefault = settingsTemplateInfo.Name == item.Name;
            }
        }

        public void RenameDefaultTemplatesConfigFile(CI.ApplicationSettings.SettingsType settingsType, SyneLin.WsLibCssService.CodeType codeType, string oldTemplateName, string newTemplateName)
        {
            ideaLogger.LogDebug($"method:{nameof(RenameDefaultTemplatesConfigFile)}; type of settings = '{settingsType}', codeType = {codeType}, oldtemplateName = {oldTemplateName}, newTemplateName = {newTemplateName}");

            List<SettingsTemplateConfigItem> templatesList = GetSettingTemplateDefaults(settingsType, codeType);
            if (templatesList != null)
            {
                // Renames every entry with the old name. The list is written back even when
                // nothing matched, and a missing or unreadable file means nothing is written.
                foreach (SettingsTemplateConfigItem t in templatesList)
                {
                    if (t.Name == oldTemplateName)
                        t.Name = newTemplateName;
                }
                
                string filePath = GetDefaultTemplateConfigFilePath(settingsType, codeType);
                settingsTemplatesIOHelper.SerializeData(templatesList, filePath);
            }
        }

        public void DeleteDefaultTemplatesConfigFile(CI.ApplicationSettings.SettingsType settingsType, SyneLin.WsLibCssService.CodeType codeType, string templateName)
        {
            ideaLogger.LogDebug($"method:{nameof(DeleteDefaultTemplatesConfigFile)}; type of settings = '{settingsType}', codeType = {codeType}, templateName = {templateName}");

            // read current data
            List<SettingsTemplateConfigItem> templatesList = GetSettingTemplateDefaults(settingsType, codeType);
            if (templatesList != null)
            {
                // Drops every entry with that name; deleting the default leaves the list with no
                // default.
                List<SettingsTemplateConfigItem> remainingTemplatesList = templatesList.Where(d => d.Name != templateName).ToList();
                string filePath = GetDefaultTemplateConfigFilePath(settingsType, codeType);
                settingsTemplatesIOHelper.SerializeData(remainingTemplatesList, filePath);
            }
        }

        public List<SettingsTemplateConfigItem> GetSettingTemplateDefaults(CI.ApplicationSettings.SettingsType settingsType, SyneLin.WsLibCssService.CodeType codeType)
        {
            ideaLogger.LogDebug($"method:{nameof(GetSettingTemplateDefaults)}; type of settings = '{settingsType}', codeType = {codeType}");

            string filePath = GetDefaultTemplateConfigFilePath(settingsType, codeType);            
            // Returns null both for a missing file and for one that fails to deserialize, so
            // callers cannot tell the two apart; an empty stored list comes back as an empty list,
            // not null.
            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    using (var fs = new PrideZa.FileLocking.ExclusiveFileStream(filePath, System.IO.FileMode.OpenOrCreate))
                    {
                        var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<SettingsTemplateConfigItem>));
                        return (List<SettingsTemplateConfigItem>)xmlSerializer.Deserialize(fs);
                    }
                }
                catch (Exception)
                {
                    ideaLogger.LogInformation($"method:{nameof(GetSettingTemplateDefaults)}: Config settings template items failed to deserialize (template items will be restored)");
                }
            }
            else
            {
                ideaLogger.LogInformation($"method:{nameof(GetSettingTemplateDefaults)}: Config file doesn't exist");
            }
            return null;
        }

        // helper methods

        private string GetDefaultTemplateConfigFilePath(CI.ApplicationSettings.SettingsType settingsType, SyneLin.WsLibCssService.CodeType codeType)
        {
            string myAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Example: with templateDir "T", Cost and codeType EC, this gives
            // <LocalAppData>\SYNELIN\T\Cost\EC\defaults.ideaSettingsConfig.
            // SettingsTemplateInstaller creates the same folder layout.
            return string.Format("{0}\\SYNELIN\\{1}\\{2}\\{3}", myAppDataFolder, this.templateDir, settingsType, codeType) + "\\" + TEMPLATE_SETTINGS_CONFIG_FILE_NAME;
        }
    }
}
