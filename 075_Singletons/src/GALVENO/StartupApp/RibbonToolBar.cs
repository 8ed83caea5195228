using System.Windows;
using System.Windows.Controls;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// The start-up program's ribbon: the project's commands of its controller.
	/// </summary>
	public class RibbonToolBar : UserControl
	{
		public RibbonToolBar(MainViewController controller)
		{
			DataContext = controller;
			ToolBar toolBar = new ToolBar();
			toolBar.Items.Add(CreateButton("Save", (sender, e) => controller.SaveProject()));
			toolBar.Items.Add(CreateButton("Save as", (sender, e) => controller.SaveAsProject()));
			toolBar.Items.Add(CreateButton("Close", (sender, e) => controller.CloseProject(null)));
			toolBar.Items.Add(CreateButton("Preferences", (sender, e) => controller.EditPreferences()));
			Content = toolBar;
		}

		private static Button CreateButton(string text, RoutedEventHandler click)
		{
			Button button = new Button { Content = text };
			button.Click += click;
			return button;
		}
	}
}
