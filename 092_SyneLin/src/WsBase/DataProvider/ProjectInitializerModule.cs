/*
 * Registers, for a shared-data session, the default service input parameters when the shared
 * container has them, plus a report temporary directory that is created when absent.
 */
using System.IO;
using CI.Common;
using GALVENO.Services.Common;
using GALVENO.Services.Processors;
using SyneLin.Common;
using Unity;

namespace SyneLin.WsBase.DataProvider
{
    /// <summary>
    /// Register necessary service for SharedData
    /// </summary>
    public class ProjectInitializerModule : IWsServiceModule
    {
        public ProjectInitializerModule()
        {
        }

        public void Registre(WsServiceContainer wsContainer)
        {
            // Existing working directory used as Project directory
            // in StructModel used SampleProjects
            IServiceInputParam servInput = null;
            if (SharedAppData.Container.IsRegistered<IServiceInputParam>("default"))
            {
                servInput = SharedAppData.Container.Resolve<IServiceInputParam>("default");                
                wsContainer.Container.RegisterInstance<IServiceInputParam>(servInput);
            }

            // Report temporary directory
            string tempDirReport = null;
            // The report directory sits beside the structural model working directory, so working
            // dir X\Y\Work gives X\Y\ReportTemp; without input parameters it goes under the
            // temporary web service directory.
            if (servInput != null)
                tempDirReport = Path.Combine(Directory.GetParent(servInput.StructModelWorkingDirectory).ToString(), "ReportTemp");
            else
                tempDirReport = Path.Combine(SettingsStorage.TempWsDir(), "ReportTemp");


            if (!Directory.Exists(tempDirReport))
            {
                Directory.CreateDirectory(tempDirReport);
            }            
            // Registered under TempDirReport, the same name DataProvider.CreateDirectories uses.
            wsContainer.Container.RegisterInstance<string>("TempDirReport", tempDirReport);
        }
    }
}
