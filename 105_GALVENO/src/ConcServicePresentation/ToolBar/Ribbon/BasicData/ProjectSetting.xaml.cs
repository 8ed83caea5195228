/*
 * Code-behind for this ribbon tab that does nothing beyond loading its XAML-defined content.
 */
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	public partial class ProjectSetting : Fluent.RibbonTabItem
	{
		#region Interface

		public ProjectSetting()
		{
			this.InitializeComponent();
		}

		#endregion End of interface
	}
}
