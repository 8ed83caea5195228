/*
 * Keeps one static client that connects SAP2000 to a gRPC-hosted BIM plug-in. GetClient creates
 * and starts the client only when the static field is empty. StartPrideZa builds the hosting from
 * a PluginFactory over the same SAP model and callback, subscribes to status changes, and starts
 * RunAsync with the current process id and a project path taken from the model file. When the
 * hosting reports Finished, the handler unsubscribes and clears the static field, so the next
 * GetClient call creates and starts a new client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using GALVENO;
using PrideZa.Plugin;

using CI.Common;
using PrideZa.Diagnostics;


namespace SAP2000v21PlugIn_PrideZa
{
    public class PrideZaClient
    {
        /// <summary>
        /// Each Create call gives the hosting layer a new SAP_PrideZa over the model and callback
        /// given to this factory.
        /// </summary>
        public class PluginFactory : IBIMPluginFactory
        {
            private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("sap2000v21plugin_prideza.pluginfactory");

            private SAP2000v1.cSapModel sapModel = null;
            private SAP2000v1.cPluginCallback sapPlugin = null;

            public PluginFactory(SAP2000v1.cSapModel sapModel, SAP2000v1.cPluginCallback sapPlugin)
            {
                this.sapModel = sapModel;
                this.sapPlugin = sapPlugin;
            }

            public string FeaAppName => "SAP2000v21";

            public IApplicationBIM Create()
            {
                ideaLogger.LogDebug("Create");
                return new SAP_PrideZa(sapModel, sapPlugin);
            }

            /// <summary>
            /// Resolves ValroTra.exe in the folder of the executing assembly, not the SAP2000
            /// working folder.
            /// </summary>
            public string PrideZaAppPath => Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");
        };

        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.sap2000.pridezaclient");

        /// <summary>
        /// Set by GetClient, and cleared both when StartPrideZa finds the model unsaved and when
        /// the hosting reports Finished.
        /// </summary>
        private static PrideZaClient client = null;
        private IBIMPluginHosting feaAppHosting = null;
        private SAP2000v1.cSapModel sapModel = null;
        private SAP2000v1.cPluginCallback sapPlugin = null;

        /// <summary>
        /// The ref parameters are passed straight on. When the project is unsaved,
        /// StartPrideZa clears the static field, but the instance created here is still
        /// returned.
        /// </summary>
        public static PrideZaClient GetClient(ref SAP2000v1.cSapModel sapModel, ref SAP2000v1.cPluginCallback sapPlugin)
        {
            ideaLogger.LogDebug("GetClient");
            if (client == null)
            {
                client = new PrideZaClient(ref sapModel, ref sapPlugin);
                client.StartPrideZa();
            }
            return client;
        }

        private PrideZaClient(ref SAP2000v1.cSapModel sapModel, ref SAP2000v1.cPluginCallback sapPlugin)
        {
            ideaLogger.LogDebug("PrideZaClient");
            // The status starts as Finished before any hosting exists.
            this.PrideZaStatus = AppStatus.Finished;
            this.sapModel = sapModel;
            this.sapPlugin = sapPlugin;
        }


        public AppStatus PrideZaStatus { get; set; }

        public void StartPrideZa(Action callback = null)
        {
            ideaLogger.LogDebug("StartPrideZa");

            // An empty model file path means the project has never been saved, so the user is
            // warned and no hosting is created or started.
            if (string.IsNullOrEmpty(sapModel.GetModelFilepath()))
            {
                MessageBox.Show("You must save the SAP2000 project before opening PrideZa Checkbot." , null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                client = null;
                ideaLogger.LogDebug("StartPrideZa : not saved project - can not run CheckBot");
                return;
            }

            ideaLogger.LogDebug("StartPrideZa : creating BIMPluginHosting for SAP 2000");
            IBIMPluginHosting bIMPluginHosting = new GrpcBimHostingFactory(
              new PluginFactory(sapModel, sapPlugin),
              new PrideZa.Diagnostics.PluginAdapter.PluginLogger(ideaLogger)
              ).Create();
            feaAppHosting = bIMPluginHosting;
             
            feaAppHosting.AppStatusChanged += PrideZappStatusChanged;
            ideaLogger.LogDebug("StartPrideZa : feaAppHosting is created");

            string pid = Process.GetCurrentProcess().Id.ToString();
            string projectFile = string.Empty;
            string projectFileDir = System.IO.Path.GetDirectoryName(this.sapModel.GetModelFilename());
            char[] trimCharacters = new char[] { ',', '.', ' ' };
            // The trimming matches GetDirectoryStatica in SAP_PrideZa, so both resolve the same
            // folder: a model named "Frame 1..sdb" becomes "Frame 1", and projectFile is the model
            // folder combined with DefaultFileNames.PrideZaDir followed by "Frame 1".
            string fileName = System.IO.Path.GetFileNameWithoutExtension(this.sapModel.GetModelFilename()).TrimEnd(trimCharacters);
            projectFile = System.IO.Path.Combine(projectFileDir, DefaultFileNames.PrideZaDir + fileName);


            ideaLogger.LogDebug($"StartPrideZa : calling feaAppHosting.RunAsync({pid}, {projectFile})");
            // RunAsync is not awaited, so StartPrideZa returns at once; the continuation only logs
            // a faulted task, and the caller never sees the exception.
            feaAppHosting.RunAsync(pid, projectFile).ContinueWith(t =>
            {
                if (t.Exception != null)
                {
                    ideaLogger.LogWarning(t.Exception.GetDescription());
                }
            });
        }


        private void PrideZappStatusChanged(object sender, ISEventArgs e)
        {
            ideaLogger.LogDebug($"PrideZappStatusChanged : e.Status = '{e?.Status}')");
            // On Finished the handler detaches itself and drops both the hosting and the static
            // client, so GetClient starts a fresh session next time.
            if (e.Status == AppStatus.Finished)
            {
                feaAppHosting.AppStatusChanged -= PrideZappStatusChanged;
                feaAppHosting = null;
                client = null;
            }
        }

    }


}
