using System;
using System.Windows.Forms;

namespace InstalatorTemplat
{
    public static class Program
    {
        /// <summary>
        /// The folder holding the templates to copy, as the installer passes it (the first
        /// argument); Form1 falls back to the current directory.
        /// </summary>
        public static string IDEAINstallationDirectory;

        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
                IDEAINstallationDirectory = args[0];
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
