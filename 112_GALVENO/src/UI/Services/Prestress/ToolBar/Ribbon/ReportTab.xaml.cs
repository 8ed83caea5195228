using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for ReportTab.xaml
	/// </summary>
	public partial class ReportTab : RibbonTabItem
	{
		/// <summary>
		/// Report ribbon tab; its content and bindings come from the XAML.
		/// </summary>
		public ReportTab()
		{
			InitializeComponent();
		}
	}
}
