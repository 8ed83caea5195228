/*
 * Prism module that wires the main screen. It builds one DalMainModel and registers it in the
 * Unity container as both IWsPipe and IDalModel<MainDataContract>. It then resolves a
 * MainController and attaches view factories to five named regions that all share that one
 * controller. Prism calls RegisterTypes, which runs Initialize, and OnInitialized does nothing.
 */
using SyneLin.Common;
using DRDModeler.Main.Selection;
using DRDModeler.CssService;

using Unity;

using DRDModeler.Main.Framework;
using Prism.Regions;
using Prism.Ioc;
using Prism.Modularity;
using System.Windows;

namespace DRDModeler
{
  public class ModuleInit : IModule
  {
    readonly IUnityContainer myContainer;
    readonly IRegionManager myRegionManager;

    public ModuleInit(IUnityContainer container, IRegionManager regionManager)
    {
      myContainer = container;
      myRegionManager = regionManager;
    }

    #region IModule Members

    public void Initialize()
    {
      DalMainModel dalModel = new DalMainModel(
        myContainer);
      // The constructed object is not kept. The lambda ignores its argument and creates a new
      // CssWsService over the same dalModel each time it runs.
      new SelectionEventArgs(dalModel, (objectCB) =>
      {
        CssWsService service =
          new CssWsService(dalModel, null);
        return service;
      });
      // Both registrations share one instance and come before Resolve<MainController>, so the
      // container can supply them if MainController's constructor asks for either.
      myContainer.RegisterInstance<IWsPipe>(dalModel);
      myContainer.RegisterInstance<IDalModel<DRDModeler.Data.MainDataContract>>(dalModel);

      MainController mainController = myContainer.Resolve<MainController>();

      const string mainCssNavigatorRegion = "MainCssNavigatorRegion";
      const string detailCssRegion = "DetailCssRegion";
      const string detailResultsRegion = "DetailResultsRegion";

      myContainer.RegisterInstance<object>(mainCssNavigatorRegion, mainController);
      // The factory runs when Prism fills the region, so GetRegionView is asked for the view by
      // the region's name at that point rather than now.
      myRegionManager.RegisterViewWithRegion(
          mainCssNavigatorRegion,
          () => mainController.GetRegionView(mainCssNavigatorRegion));
      myRegionManager.RegisterViewWithRegion(detailCssRegion,
          () => mainController.GetRegionView(detailCssRegion));
      myRegionManager.RegisterViewWithRegion(detailResultsRegion,
          () => mainController.GetRegionView(detailResultsRegion));

      myRegionManager.RegisterViewWithRegion("RibbonRegion", () =>
      {
        RibbonBar ribbon = myContainer.Resolve<RibbonBar>();
        ribbon.DataContext = mainController;
        return ribbon;
      });

      myRegionManager.RegisterViewWithRegion("NavigatorRegion", () =>
      {
        Navigator navigator = myContainer.Resolve<Navigator>();
        navigator.DataContext = mainController;
        return navigator;
      });
    }

    #endregion

    #region IModuleInit Members

    public void OnInitialized(IContainerProvider containerProvider)
    {
    }

    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
      Initialize();
    }

    #endregion
    
  }
}
