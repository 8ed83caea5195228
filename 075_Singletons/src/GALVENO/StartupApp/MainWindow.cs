using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CI.StructModelPresentation;
using Prism.Regions;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// The start-up program's main window: the ribbon's region on top, the status bar's at the
	/// bottom and the application panel's between them, each showing the view last added to it. Its
	/// title is the controller's.
	/// </summary>
	public class MainWindow : Window
	{
		public MainWindow(MainViewController controller, IRegionManager regionManager)
		{
			DataContext = controller;
			SetBinding(TitleProperty, new Binding("AppTitle"));
			DockPanel panel = new DockPanel();
			panel.Children.Add(CreateRegion(regionManager, RegionNames.RibbonToolBarRegion, Dock.Top));
			panel.Children.Add(CreateRegion(regionManager, RegionNames.StatusBarRegion, Dock.Bottom));
			panel.Children.Add(CreateRegion(regionManager, RegionNames.AppPanelMainRegion, Dock.Top));
			Content = panel;
			Closing += (sender, e) => controller.CloseProject(e);
		}

		private static ContentControl CreateRegion(IRegionManager regionManager, string regionName, Dock dock)
		{
			ContentControl host = new ContentControl();
			DockPanel.SetDock(host, dock);
			Region region = new Region { Name = regionName };
			regionManager.Regions.Add(region);
			region.Views.CollectionChanged += (sender, e) => host.Content = region.Views.LastOrDefault();
			return host;
		}
	}
}
