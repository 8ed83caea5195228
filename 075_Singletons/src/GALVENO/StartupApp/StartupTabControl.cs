using System.Windows.Controls;
using System.Windows.Input;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// The start-up program's start page: the files saved last; a double click imports one.
	/// </summary>
	public class StartupTabControl : UserControl
	{
		public StartupTabControl(MainViewController controller)
		{
			DataContext = controller;
			ListBox recentFiles = new ListBox { ItemsSource = controller.RecentFiles };
			recentFiles.MouseDoubleClick += (sender, e) =>
			{
				if (recentFiles.SelectedItem is string pathName)
					controller.ImportProject(pathName);
			};
			Content = recentFiles;
		}
	}
}
