/*
 * Window that runs the connection export with this process's command-line arguments as soon as it
 * loads, then closes itself.
 */
using System;
using System.Windows;

namespace SyneLin.TeklaCBFEM
{

	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			this.InitializeComponent();
		}


		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
            string[] args = Environment.GetCommandLineArgs();
			new IdeaConnectionExport().ExportConnections(args);
			// Reached only when ExportConnections does not throw.
			Close();
		}
	}
}
