/*
 * Holds the automation application's settings as settable properties. The constructor presets
 * ApplicationTempDir to two fixed subfolders under the user's local application data folder. The
 * explicit IApplicationConfig members expose AutomationClientId as ClientId and StartupProject as
 * ProjectPath.
 */
namespace PrideZa.AppAutomation
{
    using System.IO;

    public class ApplicationConfig : IApplicationConfig
    {
        public ApplicationConfig()
        {
            this.ApplicationTempDir = Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                SyneLin.Constants.SyneLinTempDirName,
                SyneLin.Constants.WsTempDirName);
        }

        public ApplicationMode Mode { get; set; }

        public string StartupProject { get; set; }

        public string AutomationClientId { get; set; }

        public string AutomationCmd { get; set; }

        public string SharedLibraryPath { get; set; }

        public string ApplicationTempDir { get; set; }

        public string GrpcPort { get; set; }

        public string SubStructureId { get; set; }

        string IApplicationConfig.ClientId => AutomationClientId;

        string IApplicationConfig.ProjectPath => StartupProject;
    }
}
