using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
	/// <summary>
	/// Interaction logic for CalculationGroup.xaml
	/// </summary>
	public partial class CalculationGroup : RibbonGroupBox
	{
		/// <summary>
		/// Group declared in CalculationGroup.xaml; the constructor only loads the markup.
		/// </summary>
		public CalculationGroup()
		{
			InitializeComponent();
		}
	}
}
