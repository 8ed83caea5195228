/*
 * Gives the plugin host its Advance Steel application object. The object is built on the first
 * Create call and reused after that. It also reports the app name and the path of an executable
 * that sits beside this assembly.
 */
using System.Reflection;
using System.Windows.Threading;
using PrideZa.Plugin;

namespace PrideZa.AdvanceSteel
{
    public class PellaVelFactory : IBIMPluginFactory
    {
        private readonly Dispatcher dispatcher;

        private IApplicationBIM factory;

        public PellaVelFactory(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public string FeaAppName => "AdvanceSteel";

        public IApplicationBIM Create()
        {
            if (factory == null)
            {
                factory = new AdvanceSteelPrideZa(dispatcher, true);
            }

            return factory;
        }

        public string PrideZaAppPath
        {
            get
            {
                // The path is based on this assembly's folder, not the working directory, so the
                // executable must be installed next to the plugin DLL.
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");
            }
        }
    }
}
