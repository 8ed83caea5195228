/*
 * Main window that sets the inherited ApplicationName to its fixed AppName right after loading its
 * XAML.
 */
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using System.Windows;

namespace BracketModelerApp
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : WsMainWindow
	{

		public MainWindow()
		{
			InitializeComponent();
			base.ApplicationName = AppName;
		}
		protected override string AppName => "BracketModelerApp";
	}
}
