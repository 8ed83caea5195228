using System.Windows;
using CI.StructModelPresentation;
using Prism.Regions;
using Prism.Unity;
using Telerik.Windows.Controls;
using Unity;
using UserControlsWPF;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// Create the Main Window
	/// </summary>
	public class Bootstrapper : UnityBootstrapper
	{
		/// <summary>
		/// Create the Shell (in our case, the MainWindow)
		/// </summary>
		/// <returns>The Shell (MainWindow)</returns>
		protected override DependencyObject CreateShell()
		{
			// The controller is resolved first and registered as an instance, so the main window
			// and later views receive this same object.
			var controller = Container.Resolve<MainViewController>();
			Container.RegisterInstance(controller);
			// Published on App so code outside the container can reach it.
			App.MainController = controller;
			var mainWindow = Container.Resolve<MainWindow>();
			ApplicationHelper.SetMainWindow(mainWindow);
			// Shown here, before InitializeModules, so the regions defined in the window exist
			// when views are added.
			mainWindow.Show();
			return mainWindow;
		}
		/// <summary>
		/// Injeziere die Ribbonbar, StatusBar und StartupTabControl
		/// in die Regions.
		/// </summary>
		protected override void InitializeModules()
		{
			IRegionManager regionManagerCsharp = Container.Resolve<IRegionManager>();
			// The region indexer throws if the shell has not registered this region name.
			IRegion ribbonRegionCsharp = regionManagerCsharp.Regions[RegionNames.RibbonToolBarRegion];
			ribbonRegionCsharp.Add(Container.Resolve<RibbonToolBar>());

			IRegion statusBarRegionCsharp = regionManagerCsharp.Regions[RegionNames.StatusBarRegion];
			statusBarRegionCsharp.Add(Container.Resolve<MainStatusBar>());

			IRegion regionAppPanel = regionManagerCsharp.Regions[RegionNames.AppPanelMainRegion];
			// The startup page is added under the region's own name as its view name.
			regionAppPanel.Add(Container.Resolve<StartupTabControl>(), RegionNames.AppPanelMainRegion);
		}
	}
}
