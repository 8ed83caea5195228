/*
 * Code-behind for a ribbon tab that only loads its markup. Its Loaded handler has an empty body.
 */
using Fluent;
using System.Windows;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for CheckResultsTab.xaml
	/// </summary>
	public partial class CheckResultsTab : RibbonTabItem
	{
		public CheckResultsTab()
		{
			InitializeComponent();
		}



		private void RibbonTabItem_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}
}
