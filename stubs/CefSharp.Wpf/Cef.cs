// Stand-in for CefSharp's start-up: the settings given once per process, kept as given.
using System.Collections.Generic;

namespace CefSharp
{
    public enum LogSeverity
    {
        Default = 0,
        Disable = 99,
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }

        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public class CefSettings
    {
        public string CachePath { get; set; }

        public LogSeverity LogSeverity { get; set; }

        public string Locale { get; set; }

        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        public IList<CefCustomScheme> CefCustomSchemes { get; } = new List<CefCustomScheme>();

        public void RegisterScheme(CefCustomScheme scheme) => this.CefCustomSchemes.Add(scheme);

        public void DisableGpuAcceleration() => this.CefCommandLineArgs["disable-gpu"] = "1";
    }

    public static class CefSharpSettings
    {
        public static bool SubprocessExitIfParentProcessClosed { get; set; }
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static CefSettings Settings { get; private set; }

        /// <summary>Keeps the settings; false when they were given before.</summary>
        public static bool Initialize(CefSettings settings, bool performDependencyCheck = true)
        {
            if (IsInitialized)
            {
                return false;
            }

            Settings = settings;
            IsInitialized = true;
            return true;
        }
    }
}
