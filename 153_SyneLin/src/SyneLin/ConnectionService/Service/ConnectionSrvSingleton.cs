using System;

namespace SyneLin.ConnectionService.Service
{
    /// <summary>
    /// Process-wide settings of the connection service (<see cref="ConnectionSrv"/>): its temporary
    /// folder and whether it runs inside the calling process.
    /// </summary>
    public static class ConnectionSrvSingleton
    {
        private static string appTempDir = string.Empty;

        /// <summary>
        /// The service's temporary folder. An empty string means the service has not been set up
        /// yet (the callers start it themselves then); it is never null unless set so.
        /// </summary>
        public static string AppTempDir
        {
            get { return appTempDir; }
            set { appTempDir = value; }
        }

        /// <summary>
        /// True when the service is hosted in the calling process rather than in a separate one.
        /// </summary>
        public static bool IsSelfHosted { get; set; }
    }
}
