/*
 * Window that runs the export as soon as it loads and then closes itself.
 */
using System;
using System.Windows;
using SyneLin.TeklaCBFEM;
using SyneLin.IdeaProject;

namespace SyneLin.TeklaCBFEM
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The first element is the executable path, which matches no switch.
            var args = Environment.GetCommandLineArgs();

            // Runs synchronously on the UI thread, so the window stays unresponsive until the
            // export finishes.
            new IdeaConnectionExport().RunExport(args);

            this.Close();
        }
    }
}
