// The launcher's App: the part has none, so this is the shortest one. It shows the launcher's
// window (whose constructor makes its view model and registers the licence services) after the
// window has read the licence status and asked for a seat; closing the window ends the program.
using System;
using System.Windows;

namespace PrideZa
{
	public class App : Application
	{
		[STAThread]
		public static int Main()
		{
			var app = new App { ShutdownMode = ShutdownMode.OnMainWindowClose };
			var window = new MainWindow();
			window.RefreshLicenceStatus(true);
			return app.Run(window);
		}
	}
}
