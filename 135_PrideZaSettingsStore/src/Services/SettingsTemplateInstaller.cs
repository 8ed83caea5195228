/*
 * Pre-creates the folder tree for settings templates under the user's local application data, one
 * folder per settings type and design code. Every CodeType except Unknown and STEEL is paired with
 * every SettingsType except Code. Each pair becomes
 * <LocalAppData>\SYNELIN\templateDir\settingsType\codeType, the same layout
 * SettingsTemplatesConfigHandler reads its config files from.
 */
namespace PrideZa.SettingsStore.Services
{
    using CI.ApplicationSettings;
    using SyneLin.WsLibCssService;
    using System;
    using System.IO;

    public class SettingsTemplateInstaller : ISettingsTemplateInstaller
    {
        /// <summary>
        /// Generate directory structure for settings templates
        /// </summary>
        public void CreateSettingsTemplateDirectories(string templateDir)
        {
            foreach (CodeType codeType in Enum.GetValues(typeof(CodeType)))
            {
                // only for these codes 
                if (!(codeType == CodeType.Unknown || codeType == CodeType.STEEL))
                {
                    foreach (SettingsType settingsType in Enum.GetValues(typeof(SettingsType)))
                    {
                        // ignore Code settings
                        if (settingsType != SettingsType.Code)
                        {
                            CreateSettingsDirectory(templateDir, codeType, settingsType);
                        }
                    }
                }
            }
        }

        private void CreateSettingsDirectory(string templateDir, CodeType codeType, SettingsType settingsType)
        {
            string myAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // Directory.CreateDirectory also creates missing parent folders and does nothing for
            // folders that already exist, so running this again is harmless.
            Directory.CreateDirectory(string.Format("{0}\\SYNELIN\\{1}\\{2}\\{3}", myAppDataFolder, templateDir, settingsType, codeType));
        }
    }    
}
