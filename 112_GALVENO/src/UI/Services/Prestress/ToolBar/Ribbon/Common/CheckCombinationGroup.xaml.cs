using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
	/// <summary>
	/// Interaction logic for CheckCombinationGroup.xaml
	/// </summary>
	public partial class CheckCombinationGroup : RibbonGroupBox
	{
		/// <summary>
		/// Group declared in CheckCombinationGroup.xaml; the constructor only loads the markup.
		/// </summary>
		public CheckCombinationGroup()
		{
			InitializeComponent();
		}
	}
}
