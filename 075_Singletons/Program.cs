// The structural model program's start: 075's App, started as its App.xaml would start it. The
// App's constructor sets up the diagnostics and the theme; its Startup reserves the licence seat
// (refused: the program shuts down with the refusal's code), then brings the settings forward,
// sets the culture and runs the Bootstrapper, which shows the main window.
using System;

namespace StartupApp
{
	public static class Program
	{
		[STAThread]
		public static int Main()
		{
			var app = new GALVENO.StartupApp.App();
			app.InitializeComponent();
			return app.Run();
		}
	}
}
