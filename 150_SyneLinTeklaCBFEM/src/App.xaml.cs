/*
 * Handles application startup by checking that the process's current working directory exists, and
 * shows a message box naming that directory when it does not.
 */
using System;
using System.IO;
using System.Windows;

namespace SyneLin.TeklaCBFEM
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            String dir = Environment.CurrentDirectory;
            if (!Directory.Exists(dir))
            {
                MessageBox.Show("Directory not found: " + dir);
            }
        }
    }
}
