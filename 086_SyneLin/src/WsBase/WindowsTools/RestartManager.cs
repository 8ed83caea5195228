using System;
using System.Runtime.InteropServices;

using PrideZa.Diagnostics;

namespace SyneLin.WsBase.WindowsTools
{
    /// <summary>
    /// This class supports registering application for Windows Restart Manager.
    /// </summary>
    public static class RestartManager
    {        
        #region Methods

        /// <summary>
        /// Registers the application for Windows Restart Manager.
        /// </summary>
        public static void RegisterRestart()
        {
            // The first element is the executable path, so a length of 1 means the program was
            // started without arguments.
            String[] launchArguments = Environment.GetCommandLineArgs();

            // We register only apps without any arguments
            if (launchArguments.Length == 1 && Environment.OSVersion.Version.Major >= (int)OsMajorVersion.Win6x)
            {
                // A null command line restarts the program with no arguments. That matches the
                // only case registered, so the restarted program starts the same way. Registration
                // also requires Windows major version 6 or later.
                RegisterApplicationRestart(null, RestartRestrictions.None);

                ideaLogger.LogInformation(String.Format("Application with executable path \"{0}\" was registered for restart in Windows Restart Manager.", launchArguments[0]));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Registers application for Windows Restart Manager
        /// </summary>
        /// <remarks>
        /// For more information see MSDN <a href="https://msdn.microsoft.com/en-us/library/windows/desktop/aa373347(v=vs.85).aspx">Restart and recovery (C/C++)</a>
        /// </remarks>
        /// <param name="commandLineArgs"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern int RegisterApplicationRestart([In, MarshalAs(UnmanagedType.LPWStr)] string commandLineArgs, RestartRestrictions flags);

        /// <summary>
        /// Type <see cref="RestartRestrictions"/> defines which situations are not covered for restart in Windows Restart Manager.
        /// </summary>
        [Flags]
        enum RestartRestrictions
        {
            /// <summary>
            /// Zero places no restriction, so restart covers crash, hang, patch and reboot. The
            /// other values combine by bitwise OR to exclude cases.
            /// </summary>
            None = 0, // None option not explicitly specified in MSDN.

            NotOnCrash = 0x00000001,
            NotOnHang = 0x00000002,
            NotOnPatch = 0x00000004,
            NotOnReboot = 0x00000008
        }

        #endregion

        // logging
        static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.windowstools.restartmanager");
    }
}
