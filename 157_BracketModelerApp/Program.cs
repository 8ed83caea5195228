// The bracket modeler's start. 157's App, Bootstrapper and ModuleInit are kept out: the bracket
// modeler's model, main controller and views (DalMainModel, MainController, Framework.RibbonBar and
// Navigator, BracketDataContract, the calculation service it creates) are in no file of the tree.
// This is the shortest App of the program: the Ws start (WsApp: shared settings, culture, the licence
// seat, then the licence module checks of WsOnStartup), the bracket modeler's application data start
// (147's ShearAppDataInitializer: the shared data, the material library's storage and manager, the
// project type), then the part's main window.
using System;
using System.Windows;
using SyneLin.WsBase;

namespace BracketModelerApp
{
	public class Program : WsApp
	{
		[STAThread]
		public static int Main()
		{
			return new Program().Run();
		}

		protected override void WsOnStartup(StartupEventArgs e)
		{
			base.WsOnStartup(e);
			var mainWindow = new MainWindow();
			MainWindow = mainWindow;
			DetailsModeler.ShearAppDataInitializer.Run(this);
			ShutdownMode = ShutdownMode.OnMainWindowClose;
			mainWindow.Show();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			DetailsModeler.ShearAppDataInitializer.Close();
			base.OnExit(e);
		}
	}
}
