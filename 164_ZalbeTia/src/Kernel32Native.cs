/*
 * P/Invoke declarations for kernel32 console functions that attach to the parent's console, create
 * a new console, or release the current one.
 */
using System.Runtime.InteropServices;

namespace ZalbeTia
{
	internal static class Kernel32Native
    {
        /// <summary>
        /// https://stackoverflow.com/questions/26943028/how-to-detach-console-and-attach-to-own-console-application
        /// Conect to parent console
        /// </summary>
        public const int AttachParentProcess = -1;

        /// <summary>
        /// Passing AttachParentProcess as the process id attaches to the console of the parent
        /// process.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool AttachConsole(int dwProcessId);

        [DllImport("kernel32.dll")]
        public static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        public static extern bool FreeConsole();
    }
}
