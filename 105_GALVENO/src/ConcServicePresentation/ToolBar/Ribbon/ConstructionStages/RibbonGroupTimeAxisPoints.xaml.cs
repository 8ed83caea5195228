/*
 * Code-behind for this ribbon group box; the constructor only loads the content declared in its
 * XAML.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ConstructionStages
{
	using System.Windows;
	using Fluent;
	using GALVENO.UI.Concrete.ServicePoint;

	public partial class RibbonGroupTimeAxisPoints : RibbonGroupBox
	{
		public RibbonGroupTimeAxisPoints()
		{
			this.InitializeComponent();
		}
	}
}
