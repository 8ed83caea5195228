using SyneLin;
using SyneLin.IdeaProject;
using SyneLin.MPRL;
using SyneLin.WsBase;
using SyneLin.WsBase.DataProvider;
using System.Windows;
using SyneLin.WsLibCssService;
using Unity;

namespace FrameModeler
{

    public static class SharedAppDataInitializer
    {

        /// <summary>
        /// Run the initialization of the SharedAppData with all the defaults.
        /// Call this method when you DO NOT START THE APP FROM THE LAUNCHER - just from the EXE file.
        /// </summary>
        public static void Run(Application app)
        {


            // Keep this first: every registration below goes into SharedAppData.Container.
            SharedAppData.Create(app, -1);
            SyneLin.WsLibCssService.MprlSimpleService.InitializeDataStorage(SyneLin.MprlModel.StorageManager.StorageType.Document, null);

            // Uses the same Document storage type as the data storage initialized above; keep the
            // two matching.
            IMprlManager mprlManager = new SyneLin.MprlManager.MprlManager() { TypeOfMprlStorage = SyneLin.MprlModel.StorageManager.StorageType.Document };
            SharedAppData.Container.RegisterInstance<IMprlManager>(mprlManager);
            // With Unity's default lifetime each resolve creates a new IdeaProject, unlike the
            // single shared manager above.
            SharedAppData.Container.RegisterType<IIdeaProject, IdeaProject>();

            SharedAppData.Container.RegisterType<IModelSynchronizer<DataProviderService.Data.FrameData, DataProviderService.Data.FramePictureStatusData>, DataProviderService.FrameModelSynchronizer>();

        }

        /// <summary>
        /// Releases the data storage set up in Run.
        /// </summary>
        public static void Close()
        {
            MprlSimpleService.ReleaseDataStorage();
        }
    }

}
