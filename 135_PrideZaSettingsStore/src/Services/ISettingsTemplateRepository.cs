/*
 * Stores named settings templates per settings type and design code. It can create, list, load,
 * rename and delete them, and mark one as default.
 */
using CI.ApplicationSettings;
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.BasicTypes;
using System.Collections.Generic;

namespace PrideZa.SettingsStore.Services
{
    public interface ISettingsTemplateRepository
    {
        /// <summary>
        /// Unlike the other members, this takes no settings type, only the settings object and the
        /// design code.
        /// </summary>
        void CreateSettingsTemplate(ISettings settings, CodeType codeType, string templateName = null, bool isDefault = false);
        void SetSettingsTemplateAsDefault(SettingsType settingsType, CodeType codeType, ISettingsTemplateInfo settingsTemplateInfo);
        List<SettingsTemplateInfo> GetSettingsTemplates(SettingsType settingsType, CodeType codeType);
        ISettings GetSettingsFromTemplate(SettingsType settingsType, CodeType codeType, string templateName);
        void RenameSettingsTemplate(SettingsType settingsType, CodeType codeType, string oldTemplateName, string newTemplateName);
        void DeleteSettingsTemplate(SettingsType settingsType, CodeType codeType, string templateName);
    }
}
