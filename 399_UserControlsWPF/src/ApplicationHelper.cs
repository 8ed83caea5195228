using System.Windows;

namespace UserControlsWPF
{
	/// <summary>
	/// What the structural model program's bootstrapper sets up its shell with.
	/// </summary>
	public static class ApplicationHelper
	{
		/// <summary>
		/// Makes the window the application's main window.
		/// </summary>
		public static void SetMainWindow(Window window)
		{
			Application.Current.MainWindow = window;
		}
	}
}
