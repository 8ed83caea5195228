/*
 * Ribbon tab whose groups and content come from its markup; the constructor only loads that
 * markup.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonResultTab.xaml
	/// </summary>
	public partial class TendonResultTab : RibbonTabItem
	{
		public TendonResultTab()
		{
			InitializeComponent();
		}
	}
}
