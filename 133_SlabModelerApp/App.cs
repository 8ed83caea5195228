// The slab modeler's start. 133's own App and MainWindow read every text and most calls through the
// part's hidden string table and delegate holders (kept out), so this is the shortest App: the Ws
// start (WsApp: shared settings, culture, the licence seat, then the licence module checks of
// WsOnStartup), the slab modeler's application data start (134's ShearAppDataInitializer: the shared
// data, the material library's storage and manager, the project type), then what 133's WsOnStartup
// does: the slab modeler's bootstrapper builds the shell, which becomes the content of the main window.
using System;
using System.Windows;
using SyneLin.WsBase;

namespace SlabModelerApp
{
	public class App : WsApp
	{
		private SlabModeler.Bootstrapper bootstrapper;

		[STAThread]
		public static int Main()
		{
			return new App().Run();
		}

		protected override void WsOnStartup(StartupEventArgs e)
		{
			base.WsOnStartup(e);
			this.bootstrapper = new SlabModeler.Bootstrapper();
			var mainWindow = new WsMainWindow();
			MainWindow = mainWindow;
			SlabModeler.ShearAppDataInitializer.Run(this);
			this.bootstrapper.Run();
			mainWindow.Content = this.bootstrapper.Shell;
			ShutdownMode = ShutdownMode.OnMainWindowClose;
			mainWindow.Show();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			this.bootstrapper?.Dispose();
			SlabModeler.ShearAppDataInitializer.Close();
			base.OnExit(e);
		}
	}
}
