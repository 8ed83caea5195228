/*
 * Builds the Advance Steel connector lazily from the dispatcher given at construction, caching it
 * so every Create call returns one instance, and reports a path to PrideZa.dll in this assembly's
 * folder.
 */
using App.Singletons;
using PrideZa.Plugin;
using System.IO;
using System.Reflection;
using System.Windows.Threading;

namespace PrideZa.AdvanceSteel
{
    /// <summary>
    /// This class instantiate plugin for AdvanceSteel
    /// </summary>
    public class PellaVelFactory : IBIMPluginFactory
    {
        private readonly Dispatcher _dispatcher;
        private IApplicationBIM _connector = null;

        public PellaVelFactory(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public string FeaAppName => "Advance Steel";

        public IApplicationBIM Create()
        {
            // Only the first call builds the connector, so later calls share it.
            if (_connector == null)
            {
                _connector = Beacon.Create(_dispatcher, true);
            }
            return _connector;
        }

        public string PrideZaAppPath
        {
            // The path comes from the executing assembly's location, so PrideZa.dll must sit
            // beside it.
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PrideZa.dll"); }
        }
    }
}
