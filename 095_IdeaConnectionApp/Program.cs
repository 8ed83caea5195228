// The connection app's start: 095's IdeaConnectionApp App, started as its App.xaml would start it. Its
// static constructor sets up the proxy, the design proposer's cloud client and the logger; its
// constructor the brand's settings and dictionaries; WsApp's start reserves the licence seat (refused:
// the program shuts down with the refusal's code), then the App's WsOnStartup makes the main window,
// runs 101's Bootstrapper (its module, ModuleInit, and MainController's shell) and shows it.
using System;

namespace IdeaConnectionProgram
{
	public static class Program
	{
		[STAThread]
		public static int Main()
		{
			var app = new IdeaConnectionApp.App();
			app.InitializeComponent();
			return app.Run();
		}
	}
}
