/*
 * Code-behind for this ribbon group box; it does nothing beyond loading its XAML-defined content.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	using Fluent;
	using GALVENO.UI.DataProvider;
	using GALVENO.UI.Concrete.ServicePoint;

	public partial class GroupExtreme : RibbonGroupBox
	{
		public GroupExtreme()
		{
			this.InitializeComponent();
		}
	}
}
