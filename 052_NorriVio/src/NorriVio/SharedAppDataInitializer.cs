/*
 * Prepares shared application services at startup. It registers the process, and it sets
 * model-file storage as the default both globally and on a newly created MPRL manager. It then
 * registers that manager and the project type in the bootstrapper's Unity container. Any exception
 * during these steps is logged and swallowed, so startup goes on with whatever was registered
 * before the failure. Close saves the cases library through the projects manager.
 */
using SyneLin.MPRL;
using SyneLin.MprlAPI;
using SyneLin.MprlModel.StorageManager;
using Unity;

namespace NorriVio
{
    /// <summary>
    /// Initializes global application data structures.
    /// </summary>
    public static class SharedAppDataInitializer
    {
        private static PrideZa.Diagnostics.IIdeaLogger logger = new PrideZa.Diagnostics.IdeaLogger(nameof(SharedAppDataInitializer));

        /// <summary>
        /// Runs the specified bootstrapper.
        /// </summary>
        /// <param name="bootstrapper">App builder.</param>
        public static void Run(Bootstrapper bootstrapper)
        {
            try
            {
                Process.ProcessProxy.RegisterPid(System.Windows.Application.Current, -1);
                MprlAPI.Global.DefaultStorage = StorageType.ModelFiles;

                // prepare the application
                IMprlManager mprlManager = MprlAPI.MprlManagerFactory.CreateMprlManager();
                mprlManager.DefaultStorageLevel = StorageType.ModelFiles;
                var unityInstance = bootstrapper.Container;
                // Registered as an instance, so every resolve of IMprlManager from this container
                // returns this same manager.
                unityInstance.RegisterInstance<IMprlManager>(mprlManager);
                unityInstance.RegisterType(typeof(SyneLin.IIdeaProject));
            }
            catch (System.Exception ex)
            {
                logger.Error("Resource Initialization failed.", ex);
            }
        }

        public static void Close()
        {
            CaProjectsManager.CsProjectsManager.SaveCasesLibrary();
        }
    }
}
