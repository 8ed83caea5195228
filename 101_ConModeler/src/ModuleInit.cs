using ConModeler.Data;
using ConModeler.DataProviderService;
using ConModeler.Main.Framework;
using CI.Common;
using CI.ServicesCommon;
using SyneLin.Common;
using SyneLin.IdeaProject;
using SyneLin.PlugIn.Framework;
using SyneLin.WsCommon;
using PrideZa.ConDesignProposer;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.SolutionRepository;
using Microsoft.Extensions.DependencyInjection;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Unity;

namespace ConModeler
{
    /// <summary> 
    /// PlugIn module implementation. 
    /// </summary> 
    public class ModuleInit : IModule
    {
        /// <summary>
        /// Instance of <see cref="IUnityContainer"/>.
        /// </summary>
        readonly IUnityContainer myContainer;

        /// <summary>
        /// Instance of <see cref="IRegionManager"/>.
        /// </summary>
        readonly IRegionManager myRegionManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleInit"/> class.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="regionManager"></param>
        public ModuleInit(IUnityContainer container, IRegionManager regionManager)
        {
            myContainer = container;
            myRegionManager = regionManager;
        }

        #region IModule implementation
        /// <summary>
        /// Register objects into container.  
        /// </summary> 
        /// <remarks>
        /// It is called by host before calling IModule.Initialize method. 
        /// </remarks>
        public void Initialize()
        {
            // Create our DAL layer.
            DalMainModel dalModel = new DalMainModel(myContainer);
            // The DAL must be initialized before it is published below, so resolvers never get an
            // unopened model.
            dalModel.Initialize(callback => new ConModeler.DataProviderService.ConDataProviderService(dalModel, null));

            // Publish our DAL.
            myContainer.RegisterInstance<IWsPipe>(dalModel);
            myContainer.RegisterInstance<IDalModel<ConDataContract>>(dalModel);
            // View model
            MainController mainController = myContainer.Resolve<MainController>();
            // Registered by name so region content can look up the controller by that key.
            myContainer.RegisterInstance<object>("MainRegionController", mainController);

            // Create Ribbon Bar instance
            RibbonBar ribbon = new RibbonBar(myContainer.Resolve<IFrameworkLayout>());
            ribbon.DataContext = mainController;
            myContainer.RegisterInstance<RibbonBar>(ribbon);

            // Each resolve builds a new service provider from the shared IServiceCollection, so
            // every call may yield a separate client.
            myContainer.RegisterFactory<ConnectionBrowserCloudClient>(
                a => myContainer.Resolve<IServiceCollection>().BuildServiceProvider().GetService<ConnectionBrowserCloudClient>());

            string ideaDSFolder = Path.Combine(ConDesignProposer.AssemblyDirectory, ConDesignProposer.IdeaConDesignSetFolderName);
            string cacheFolder = ConDesignProposer.CacheFolderPath;

            ideaLogger.LogDebug($"Initializing Connection Browser local repository, IDEA DS folder = '{ideaDSFolder}', cache path = '{cacheFolder}'.");

            // The cloud client is resolved here, before the interface registration below, so the
            // repository is built with the factory-produced instance.
            var repo = ConDesignRepositoryFactory.CreateLocalRepository(ideaDSFolder, cacheFolder, myContainer.Resolve<ConnectionBrowserCloudClient>());

            // if possible then override factory by RegisterInstance
            myContainer.RegisterInstance<IConnectionBrowserCloudClient>(myContainer.Resolve<ConnectionBrowserCloudClient>());
            myContainer.RegisterInstance<IDesignSetSynchronizer>(repo as IDesignSetSynchronizer);
            myContainer.RegisterInstance<IConDesignRepository>(repo);

            // now initialize repo in the background
            Task.Run(async () =>
            {
                try
                {
                    // A fresh CancellationToken can never be cancelled, so the pull runs until it
                    // completes or throws.
                    await (repo as IDesignSetSynchronizer).PullAllDataFromCloudAsync(new CancellationToken()).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // Any failure of the cloud pull, not only network errors, falls through to the
                    // cache.
                    ideaLogger.LogDebug("Downloading of data sets from cloud failed", ex);

                    // if the pull fails, try to load data from the cache
                    try
                    {
                        // Runs only after the cloud pull threw; a successful pull never touches
                        // the cache.
                        await (repo as IDesignSetSynchronizer).LoadAllDataFromCacheAsync(new CancellationToken()).ConfigureAwait(false);
                    }
                    catch (Exception cacheEx)
                    {
                        // Both sources failed; the exception is logged and swallowed, so the
                        // repository stays without data and no error reaches the UI.
                        ideaLogger.LogWarning("Loading of data sets from cache failed", cacheEx);
                    }
                }
            });

            // Views are created lazily by the region manager when each region appears; all share
            // the one controller instance.
            myRegionManager.RegisterViewWithRegion("DataRegion", () => PlugInModuleInit.BindingContentControl(mainController, "DataRegion"));
            myRegionManager.RegisterViewWithRegion("MainRegion", () => PlugInModuleInit.BindingContentControl(mainController, "MainRegion"));
            myRegionManager.RegisterViewWithRegion("DetailRegion", () => PlugInModuleInit.BindingContentControl(mainController, "DetailRegion"));
            myRegionManager.RegisterViewWithRegion("MainToolBarRegion", () => myContainer.Resolve<RibbonBar>());
            myRegionManager.RegisterViewWithRegion("StatusbarRegion", () =>
            {
                StatusBar view = myContainer.Resolve<StatusBar>();
                view.DataContext = mainController;
                return view;
            });

        }
        #endregion

        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.moduleinit");

        /// <summary>
        /// Called when the module has been initialized.
        /// </summary>
        /// <param name="containerProvider">The container provider.</param>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        /// <summary>
        /// Called when the module should register its types with the module's container.
        /// </summary>
        /// <param name="containerRegistry">The module's registry.</param>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Registration happens through Initialize, so this runs once per RegisterTypes call.
            Initialize();
        }
    }
}
