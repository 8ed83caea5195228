/*
 * Wires the bracket modeler into the container and the regions. One DalMainModel serves as both
 * the pipe and the data model. The MainController is resolved from the container and registered by
 * name for App, and each region gets a factory that returns a view tied to that controller.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Unity;
using DetailsModeler;
using SyneLin.Common;
using SyneLin.PlugIn.Framework;
using SyneLin.Controls;

namespace BracketModelerApp
{
	public class ModuleInit : IModule
	{
		private readonly IUnityContainer _container;
		private readonly IRegionManager _regionManager;

		public ModuleInit(IUnityContainer container, IRegionManager regionManager)
		{
			_container = container;
			_regionManager = regionManager;
		}

		public void Initialize()
		{
			// Model
			DetailsModeler.Bracket.DalMainModel dalModel = new DetailsModeler.Bracket.DalMainModel(_container);
			// The factory ignores its argument and always builds a WsService over this same model.
			dalModel.WsServiceFactory = (o) => new WsService(dalModel, null);

			_container.RegisterInstance<IWsPipe>(dalModel);
			// model for controllers
			_container.RegisterInstance<IDalModel<DetailsModeler.Bracket.Data.BracketDataContract>>(dalModel);

			// Controller
			DetailsModeler.Bracket.MainController mainMenuController = _container.Resolve<DetailsModeler.Bracket.MainController>();
			// Registered as object under Name, so App can get it with Resolve(typeof(object),
			// Name).
			_container.RegisterInstance<object>(DetailsModeler.Bracket.MainController.Name, mainMenuController);

			// View
			_regionManager.RegisterViewWithRegion(DetailsModeler.Bracket.MainController.ExplorerName, () => mainMenuController.GetView(DetailsModeler.Bracket.MainController.ExplorerName));
			// A region factory runs only when the region manager requests that view, and these
			// three take their views from the controller by region name.
			_regionManager.RegisterViewWithRegion(DetailsModeler.Bracket.MainController.MessagesName, () => mainMenuController.GetView(DetailsModeler.Bracket.MainController.MessagesName));
			_regionManager.RegisterViewWithRegion(DetailsModeler.Bracket.MainController.MainVisWindowName, () => mainMenuController.GetView(DetailsModeler.Bracket.MainController.MainVisWindowName));
			_regionManager.RegisterViewWithRegion(DetailsModeler.Bracket.MainController.RibbonName, () =>
			{
				// The ribbon and navigator are resolved from the container on each factory call
				// and both use the controller as DataContext.
				DetailsModeler.Bracket.Framework.RibbonBar ribbonBar = _container.Resolve<DetailsModeler.Bracket.Framework.RibbonBar>();
				ribbonBar.DataContext = mainMenuController;
				return ribbonBar;
			});
			_regionManager.RegisterViewWithRegion(DetailsModeler.Bracket.MainController.NavigatorName, () =>
			{
				DetailsModeler.Bracket.Framework.Navigator navigator = _container.Resolve<DetailsModeler.Bracket.Framework.Navigator>();
				navigator.DataContext = mainMenuController;
				return navigator;
			});
		}

		public void OnInitialized(IContainerProvider containerProvider)
		{
		}

		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			// All registrations happen in Prism's RegisterTypes phase, and OnInitialized adds
			// nothing.
			Initialize();
		}
	}
}
