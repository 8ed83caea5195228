/*
 * Code-behind that only loads this ribbon group box from its XAML.
 */
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	public partial class GroupImport : RibbonGroupBox
	{
		public GroupImport()
		{
			this.InitializeComponent();
		}
	}
}
