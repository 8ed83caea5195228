// The frame modeler's start. 040 holds no App or Main of its own, so this is the shortest App of the
// program: the Ws start (WsApp: shared settings, culture, the licence seat, then the licence module
// checks of WsOnStartup), the shared application data with their defaults (SharedAppDataInitializer,
// as when the program is started from its file, not from the launcher) for the frame (Frame.exe is
// the frame modeler, SharedAppData.SubApp "frame"), then the part's bootstrapper, whose module makes
// the data model and the MainRegionController, and the part's main window showing its shell.
using System;
using System.Windows;
using SyneLin.WsBase;

namespace FrameModelerApp
{
	public class App : WsApp
	{
		private FrameModeler.Bootstrapper bootstrapper;

		[STAThread]
		public static int Main()
		{
			return new App().Run();
		}

		protected override void WsOnStartup(StartupEventArgs e)
		{
			base.WsOnStartup(e);
			FrameModeler.SharedAppDataInitializer.Run(this);
			SharedAppData.SubApp = "frame";
			var mainWindow = new FrameModeler.MainWindow();
			MainWindow = mainWindow;
			bootstrapper = new FrameModeler.Bootstrapper();
			bootstrapper.Run();
			mainWindow.Content = bootstrapper.Shell;
			ShutdownMode = ShutdownMode.OnMainWindowClose;
			mainWindow.Show();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			bootstrapper?.Dispose();
			FrameModeler.SharedAppDataInitializer.Close();
			base.OnExit(e);
		}
	}
}
