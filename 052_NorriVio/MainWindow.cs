using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using Unity;

namespace NorriVio
{
	/// <summary>
	/// The program's main window, as its App shows it after the modules: the section check's ribbon,
	/// navigator and status bar, which its module registers under their names, round the view model
	/// that the module gives as the service's (<see cref="IServiceViewModel"/>).
	/// </summary>
	public class MainWindow : Window
	{
		public MainWindow()
		{
			IUnityContainer container = App.Bootstrapper.Container;
			var panel = new DockPanel();
			var toolBar = container.Resolve<Control>("ConcServicePointToolBar");
			var statusBar = container.Resolve<Control>("ConcServicePointStatusBar");
			var navigator = container.Resolve<Control>("ConcServicePointNavigator");
			DockPanel.SetDock(toolBar, Dock.Top);
			DockPanel.SetDock(statusBar, Dock.Bottom);
			DockPanel.SetDock(navigator, Dock.Left);
			panel.Children.Add(toolBar);
			panel.Children.Add(statusBar);
			panel.Children.Add(navigator);
			this.Content = panel;
			this.DataContext = container.Resolve<IServiceViewModel>();
		}
	}
}
