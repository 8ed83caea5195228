/*
 * Creates the directories settings templates are kept in, under a given folder.
 */
namespace PrideZa.SettingsStore.Services
{
    public interface ISettingsTemplateInstaller
    {
        void CreateSettingsTemplateDirectories(string templateDir);
    }
}
