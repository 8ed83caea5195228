/*
 * Starts and tracks a single PrideZa hosting session per process. On first use, GetClient finds
 * the installation folder from where CI.BasicTypes.dll was loaded and installs an assembly-resolve
 * hook that points there. It then initializes the service input parameters and calls StartPrideZa,
 * which runs BIMPluginHosting with a PluginFactory that produces AxisVMConnection instances. When
 * the hosting reports Closed, the hook and the status handler are removed and the singleton is
 * cleared, so the next GetClient call starts a new session.
 */
using System;
using System.IO;
using System.Reflection;
using GALVENO;
using CI.Common;
using SyneLin.ConnectionHelper;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;

namespace AxisVM_IDEA_Connection
{

    public class PrideZaClient
    {
        /// <summary>
        /// Each Create call returns a new AxisVMConnection with the same pointer and project path.
        /// </summary>
        public class PluginFactory : IBIMPluginFactory
        {
            private readonly IntPtr iAxAppPtr;
            private readonly string projectNameInp;

            public PluginFactory(IntPtr iAxAppPtr, string projectNameInp)
            {
                this.iAxAppPtr = iAxAppPtr;
                this.projectNameInp = projectNameInp;
            }

            /// <summary>
            /// IApplicationBIM method.
            /// </summary>
            public IApplicationBIM Create()
            {
                return new AxisVMConnection(this.iAxAppPtr, this.projectNameInp);
            }

            /// <summary>
            /// Name of PrideZa exe.
            /// </summary>
            public string PrideZaAppPath => Path.Combine(
                   Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");

            /// <summary>
            /// Name of app.
            /// </summary>
            public string FeaAppName => "Axis VM";
        }

        /// <summary>
        /// Logger
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("modelers.axis.client");

        private const string LoggerName = "AxisVMConnectionLink";

        /// <summary>
        /// Singleton.
        /// </summary>
        private static PrideZaClient client;
        private IBIMPluginHosting feaAppHosting;
        private readonly IntPtr iAxAppPtr;
        private readonly string projectNameInp;

        /// <summary>
        /// Get singleton instance.
        /// </summary>
        /// <param name="iAxAppPtr">Axis AX app.</param>
        /// <param name="projectNameInp">Project full path.</param>
        /// <returns>Singleton instance.</returns>
        public static PrideZaClient GetClient(IntPtr iAxAppPtr, string projectNameInp)
        {
            // Later calls return the existing client and ignore their arguments, even a different
            // project path, until the Closed status clears it.
            if (client == null)
            {
                // get current instalation path
                foreach (AssemblyName asName in Assembly.GetExecutingAssembly().GetReferencedAssemblies())
                {
                    string path = Assembly.Load(asName.ToString()).Location;
                    if (path.IndexOf("CI.BasicTypes.dll", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        //Check that path is given to PrideZa instalation path.
                        currentInstalationDirectory = Path.GetDirectoryName(path);
                        break;
                    }
                }

                // dll reference cannot be foundin some specific cases. For static values in BasicType
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;

                client = new PrideZaClient(iAxAppPtr, projectNameInp);

                ConnectionHelp.InitServiceInputParam(CountryCode.ECEN, projectNameInp, "Axis VM");

                // Fire PrideZa.
                client.StartPrideZa();
            }
            return client;
        }

        private static string currentInstalationDirectory = "";

        private PrideZaClient(IntPtr iAxAppPtr, string projectNameInp)
        {
            this.PrideZaStatus = AppStatus.Closed;
            this.iAxAppPtr = iAxAppPtr;
            this.projectNameInp = projectNameInp;
        }

        public AppStatus PrideZaStatus { get; set; }

        /// <summary>
        /// Initiates start of PrideZa in separate thread.
        /// </summary>
        public void StartPrideZa()
        {
            var pluginFactory = new PluginFactory(iAxAppPtr, projectNameInp);

            this.feaAppHosting = new BIMPluginHosting(pluginFactory, new PluginLogger(ideaLogger), "PrideZaBIMPluginEvent", "net.pipe://localhost/IdeaBIMPlugin{0}");
            this.feaAppHosting.AppStatusChanged += this.PrideZappStatusChanged;

            var processID = System.Diagnostics.Process.GetCurrentProcess().Id;
            string ideaProjectDir = string.Empty;
            string dir = Path.GetDirectoryName(this.projectNameInp);
            char[] charsToTrim = { ',', '.', ' ' };
            string fileName = Path.GetFileNameWithoutExtension(this.projectNameInp).TrimEnd(charsToTrim);
            // This must produce the same directory as AxisVMConnection.GetPrideZaDir so both
            // sides use one conversion table.
            ideaProjectDir = Path.Combine(dir, Path.Combine(DefaultFileNames.PrideZaDir + fileName));

            // Runs asynchronously, keyed by the current process ID, with the project directory
            // derived above.
            this.feaAppHosting.RunAsync(processID.ToString(), ideaProjectDir);
        }

        private void PrideZappStatusChanged(object sender, ISEventArgs e)
        {
            // Only Closed triggers cleanup; other statuses are ignored here.
            if (e.Status == AppStatus.Closed)
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomainAssemblyResolve;
                this.feaAppHosting.AppStatusChanged -= this.PrideZappStatusChanged;
                this.feaAppHosting = null;
                client = null;
            }
        }


        /// <summary>
        /// Fires when CLR fails to solve dll. Needed for static call of SyneLin.font in BasicTypes.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Neutral-culture assemblies are looked up as Name.dll in the install folder, and
            // satellite assemblies under a culture subfolder. Example: a "de" resource assembly
            // resolves to installdir\de\Name.dll. Returning null lets the load fail as usual.
            AssemblyName asName = new AssemblyName(args.Name);
            string path;
            if (asName.CultureName == "")
            {
                path = Path.Combine(currentInstalationDirectory, asName.Name + ".dll");
            }
            else
            {
                path = Path.Combine(currentInstalationDirectory, asName.CultureName, asName.Name + ".dll");
            }

            if (File.Exists(path))
            {
                return Assembly.LoadFrom(path);
            }
            return null;
        }
    }
}
