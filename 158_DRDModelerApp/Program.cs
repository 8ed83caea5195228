// The DRD modeler's start: 158's App, started as its App.xaml would start it. Its static constructor
// sets up the diagnostics, the logger and the modeler's registrations; WsApp's start reserves the
// licence seat (refused: the program shuts down with the refusal's code), then the App's WsOnStartup
// makes the modeler's application data folder and the main window, runs the Ws start (the licence
// module checks) and shows the bootstrapper's shell in the main window.
using System;

namespace DRDModelerProgram
{
	public static class Program
	{
		[STAThread]
		public static int Main()
		{
			var app = new DRDModelerApp.App();
			app.InitializeComponent();
			return app.Run();
		}
	}
}
