/*
 * Code-behind for this ribbon group box, which only loads its XAML-defined content.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	using Fluent;
	using GALVENO.UI.DataProvider;
	using GALVENO.Localize;

	public partial class GroupRebuildProject : RibbonGroupBox
	{
		public GroupRebuildProject()
		{
			this.InitializeComponent();
		}
	}
}
