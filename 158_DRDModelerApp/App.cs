// The DRD modeler's start. 158's own App (kept pending) calls ModelerRegisterTypes, whose editors
// (058's MainEditor and DRDEditor) are pending, and is written against another version of WsApp
// (m_langs, the preferences' ApplyLanguages). This is the shortest App of the program: the Ws start
// (WsApp: shared settings, culture, the licence seat, then the licence module checks of
// WsOnStartup), then what 158's WsOnStartup does: the modeler's bootstrapper builds the shell (its
// catalog holds 084's ModuleInit), which becomes the content of 158's main window.
using System;
using System.Windows;
using SyneLin.WsBase;

namespace DRDModelerApp
{
	public class Program : WsApp
	{
		private DRDModeler.Bootstrapper bootstrapper;

		[STAThread]
		public static int Main()
		{
			return new Program().Run();
		}

		protected override void WsOnStartup(StartupEventArgs e)
		{
			base.WsOnStartup(e);
			var window = new MainWindow();
			MainWindow = window;
			this.bootstrapper = new DRDModeler.Bootstrapper();
			this.bootstrapper.Run();
			window.Content = this.bootstrapper.Shell;
			ShutdownMode = ShutdownMode.OnMainWindowClose;
			window.Show();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			this.bootstrapper?.Dispose();
			base.OnExit(e);
		}
	}
}
