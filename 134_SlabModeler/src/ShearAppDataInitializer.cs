using Unity;
using Singletons;

namespace SlabModeler
{
    public static class ShearAppDataInitializer
    {
        public static void Run(System.Windows.Application app)
        {
           
            // Application configuration is set up first, before the material library storage and
            // the container registrations.
            AppConfiguration.Initialize(app, -1);
       
            //The Mprl storage type
            const SyneLin.MprlModel.StorageManager.StorageType mprlStorageType = SyneLin.MprlModel.StorageManager.StorageType.Tools;

            //Initialize the Mprl storage with the Mprl's storage type 
            InstanceHolder0844.Initialize(mprlStorageType, null);
            // The manager is created only after its storage is initialised, then bound to that
            // same storage type.
            SyneLin.MPRL.IMprlManager mprlManager = MprlManagerFactory.Create();
            MprlStorageBinder.Bind(mprlManager, mprlStorageType);

            //Register the Mprl manager and the project type in the container
            SingletonHolder114.Container().RegisterInstance(mprlManager);
            // Each resolve of the project interface returns a new project instance, while the
            // manager is registered as one shared instance.
            SingletonHolder114.Container().RegisterType<SyneLin.IIdeaProject, SyneLin.IdeaProject.IdeaProject>();
        }

        /// <summary>
        /// Dispose all disposabel objects
        /// </summary>
        public static void Close()
        {
            // Called at shutdown to free what was held during start-up.
            InstanceHolder1164.Release();
        }
    }    
}
