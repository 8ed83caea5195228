// The slab modeler's start: 133's App, started as its App.xaml would start it. Its static
// constructor sets up the diagnostics and the logger; its Startup reserves the licence seat (refused:
// the program shuts down with the refusal's code), then its WsOnStartup makes the bootstrapper and the
// main window, runs the Ws start (the licence module checks) and the modeler's application data
// (134's ShearAppDataInitializer), and shows the bootstrapper's shell in the main window.
using System;

namespace SlabModelerProgram
{
	public static class Program
	{
		[STAThread]
		public static int Main()
		{
			var app = new SlabModelerApp.App();
			app.InitializeComponent();
			return app.Run();
		}
	}
}
