/*
 * Code-behind for this ribbon group box that only loads its content defined in XAML.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	using Fluent;
	using GALVENO.UI.DataProvider;
	using GALVENO.Localize;

	public partial class GroupCalculation : RibbonGroupBox
	{
		public GroupCalculation()
		{
			this.InitializeComponent();
		}
	}
}
