/*
 * Hosts the window that, once loaded, runs the connection export with the process arguments and
 * then closes itself.
 */
using System;
using System.Windows;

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
            String[] args = Environment.GetCommandLineArgs();
            new IdeaConnectionExport().ExportConnections(args);
            // Closing happens only after ExportConnections returns without rethrowing.
            this.Close();
        }
   }
}
