using System.Windows;
using System.Windows.Controls;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// The start-up program's ribbon: the project's commands of its controller and its model commands.
	/// </summary>
	public class RibbonToolBar : UserControl
	{
		public RibbonToolBar(MainViewController controller)
		{
			DataContext = controller;
			ToolBar toolBar = new ToolBar();
			toolBar.Items.Add(CreateButton("New", "CanNewProject", (sender, e) => controller.NewProject(MainViewController.CoreModuleId)));
			toolBar.Items.Add(CreateButton("Save", "CanSaveProjectProject", (sender, e) => controller.SaveProject()));
			toolBar.Items.Add(CreateButton("Save as", "CanSaveProjectAsProject", (sender, e) => controller.SaveAsProject()));
			toolBar.Items.Add(new Button { Content = "Close", Command = new GALVENO.UI.Common.Mvvm.RelayCommand(controller.CloseProject, controller.CanCloseProject) });
			toolBar.Items.Add(CreateButton("Preferences", "CanEditPreferences", (sender, e) => controller.EditPreferences()));
			foreach (var command in controller.GetModelCommands())
				toolBar.Items.Add(new Button { Content = command.Key, Command = command.Value });
			Content = toolBar;
		}

		/// <summary>A button of the controller's command, enabled by the controller's property that allows it.</summary>
		private static Button CreateButton(string text, string canProperty, RoutedEventHandler click)
		{
			Button button = new Button { Content = text };
			button.SetBinding(IsEnabledProperty, canProperty);
			button.Click += click;
			return button;
		}
	}
}
