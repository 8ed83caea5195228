/*
 * Ribbon tab whose content is declared wholly in markup; the constructor only loads it.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonsTab.xaml
	/// </summary>
	public partial class TendonsTab : RibbonTabItem
	{
		public TendonsTab()
		{
			InitializeComponent();
		}
	}
}
