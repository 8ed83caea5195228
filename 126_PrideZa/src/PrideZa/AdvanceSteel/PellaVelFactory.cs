/*
 * Builds the host's BIM plugin factory: it keeps the UI dispatcher given at construction, reports
 * an app id and an executable path, and hands out one lazily created application proxy.
 */
using PrideZa.Plugin;
using System.IO;
using System.Windows.Threading;

namespace PrideZa.AdvanceSteel
{
	public class PellaVelFactory : IBIMPluginFactory
	{
		/// <summary>
		/// UI Dispatcher.
		/// We cannot use Dispatcher.CurrentDispatcher, at the beginning the dispatcher is not initialized.
		/// </summary>
		private readonly Dispatcher _dispatcher;

		/// <summary>
		/// Represents IApplicationBIM
		/// </summary>
		private IApplicationBIM _applicationBIM;



		public PellaVelFactory(Dispatcher dispatcher)
		{
			_dispatcher = dispatcher;
		}

		public string FeaAppName => PrideZa.AdvanceSteel.Services.Constants.ADVANCE_STEEL_APP_ID;

		public string PrideZaAppPath
		{
			get
			{
				// The executable is looked up in the folder of the loaded assembly, not the
				// working directory.
				string dllPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				return Path.Combine(dllPath, PrideZa.AdvanceSteel.Services.Constants.ADVANCE_STEEL_APP_EXE_NAME);
			}
		}

		public IApplicationBIM Create()
		{
			// The first call creates the proxy; later calls return that same instance.
			if (_applicationBIM == null)
			{
				_applicationBIM = new ApplicationBIMProxy(this._dispatcher, enableMessageDialogs: true);
			}
			return _applicationBIM;
		}


	}
}
