// The frame modeler's start. 040 holds no App or Main of its own, so this is the shortest App of the
// program: the Ws start (WsApp: shared settings, culture, the licence seat, then the licence module
// checks of WsOnStartup), the shared application data with their defaults (SharedAppDataInitializer,
// as when the program is started from its file, not from the launcher), then the part's main window.
// 040's MainRegionController, which the window's region is driven by, is pending: it stands on the
// licence library's start (ConnectionInfo, kept out) and on the frame modeler's view model,
// scene and report plug-ins, which are in no file (README).
using System;
using System.Windows;
using SyneLin.WsBase;

namespace FrameModelerApp
{
	public class App : WsApp
	{
		[STAThread]
		public static int Main()
		{
			return new App().Run();
		}

		protected override void WsOnStartup(StartupEventArgs e)
		{
			base.WsOnStartup(e);
			FrameModeler.SharedAppDataInitializer.Run(this);
			var mainWindow = new FrameModeler.MainWindow();
			MainWindow = mainWindow;
			ShutdownMode = ShutdownMode.OnMainWindowClose;
			mainWindow.Show();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			FrameModeler.SharedAppDataInitializer.Close();
			base.OnExit(e);
		}
	}
}
