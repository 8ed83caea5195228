/*
 * Starts and tracks the link between the running Tekla process and an external connection
 * application. PellaVelFactory builds a same-process Tekla adapter and reports the executable's
 * name and location. PrideZaClient is a lazily created shared instance: GetClient builds it and
 * starts a dispatcher thread, and StartPrideZa creates a gRPC hosting once, subscribes to status
 * changes and runs the hosting with this process id and the model path. When the status reaches
 * Connected, the handler activates the BIM side, detaches and clears the hosting, and drops the
 * shared instance, so the next GetClient builds a new client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Interop;
using PrideZa.Plugin;
using PrideZa.TeklaLink.ExportStrategy;
using System.Threading.Tasks;
using Tekla.Structures.Model;
using System.Windows;
using Tekla.Structures.Datatype;

namespace PrideZa.TeklaStructure
{
    public class PellaVelFactory : IBIMPluginFactory
    {
        public PellaVelFactory()
        {
        }

        public string FeaAppName => "ide_connection.exe";

        public IApplicationBIM Create()
        {
            return new TeklaStructurePrideZaSameProcess(true);
        }

        /// <summary>
        /// Looks for the executable in an idea subfolder next to the running assembly, so it must
        /// be deployed there.
        /// </summary>
        public string PrideZaAppPath => Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "idea\\ide_connection.exe");
    }


    public sealed class PrideZaClient
    {
        private static PrideZaClient _InstaceOfDesignTool;
        private IBIMPluginHosting  _PluginHostingAppHosting;
        private static IPluginLogger _logger = PluginLogger.CreateLogger(nameof(PrideZaClient));
        private AppStatus _PrideZaStatus;
        private  Task _RunTask;
        PrideZaClient()
        {
            _PrideZaStatus = AppStatus.NotInitialized;
        }

        private IBIMPluginHosting PluginHostingAppHosting
        {
            get
            {
                return this._PluginHostingAppHosting;
            }
            set
            {
                this._PluginHostingAppHosting = value;
            }
        }

        public AppStatus PrideZaStatus
        {
            get
            {
                return this._PrideZaStatus;
            }

            set
            {
                this._PrideZaStatus = value;
            }
        }

        public Task RunTask
        {
            get
            {
                return this._RunTask;
            }

            set
            {
                this._RunTask = value;
            }
        }
        // Singleton Implementation
        public static PrideZaClient GetClient()
        {
            _logger?.LogInformation("Entering GetClient()");
            if (_InstaceOfDesignTool == null)
            {
                _InstaceOfDesignTool = new PrideZaClient();

                // RunTask holds the dispatcher thread task only until StartPrideZa replaces it
                // with the hosting's run task.
                _InstaceOfDesignTool.RunTask = UiThreadHelper.DispatcherThreadStart();
            }
            return _InstaceOfDesignTool;
        }


		/// <summary>
		/// Call this function in main Application OnNCActivate (Form.Activate)
		/// InitPrideZa();
		/// </summary>
		public void StartPrideZa()
		{
            _logger?.LogInformation("Entering StartPrideZa()");
			try
			{
                _logger?.LogInformation("GetTeklaVersion()");
                // A hosting that is already set means a connection was started, so a second call
                // only logs.
                if (this.PluginHostingAppHosting == null)
                {
                    var factory = new GrpcBimHostingFactory(new TeklaStructurePrideZaDirect(), _logger);
                    this.PluginHostingAppHosting = factory.CreateIBIMPluginHosting();

                    this.PluginHostingAppHosting.AppStatusChanged += OnAppStatusChanged;
                    // This cast relies on the factory having been given a
                    // TeklaStructurePrideZaDirect, which derives from
                    // TeklaStructurePrideZa.
                    TeklaStructurePrideZa app = (TeklaStructurePrideZa)this.PluginHostingAppHosting.IApplicationBIM;
                    int processId = Process.GetCurrentProcess().Id;
                    // The process id goes as text; if the model path lookup failed, an empty
                    // string is passed.
                    this.RunTask = this.PluginHostingAppHosting.RunAsync(processId.ToString(), app.GetProjetPath());
                }
                else
                {
                    _logger?.LogInformation("We already have an Idea Connection");
                }
            }
			catch (Exception ex)
			{
                _logger?.LogError("Exception StartPrideZa", ex);
                throw ex;
			}
        }

        private async void OnAppStatusChanged(object sender, ISEventArgs e)
        {
            _logger?.LogInformation($"AppStatusChanged {e.Status}");
            // Every status is recorded before any cleanup, including the final Connected status.
            this.PrideZaStatus = e.Status;

            if (e.Status == AppStatus.Connected)
            {
                // Activation is awaited with a null argument before teardown, so the hosting stays
                // referenced until it finishes.
                await this.PluginHostingAppHosting.IApplicationBIM.ActivateInBIM(null);
                // After this, the old client keeps its last status but gets no further updates,
                // and a new client from GetClient creates a fresh hosting.
                this.PluginHostingAppHosting.AppStatusChanged -= OnAppStatusChanged;
                this.PluginHostingAppHosting = null;
                _InstaceOfDesignTool = null;
            }
        }

    }
}
