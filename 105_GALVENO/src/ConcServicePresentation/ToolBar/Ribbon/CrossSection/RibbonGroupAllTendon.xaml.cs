/*
 * Builds this Fluent ribbon group box solely from its XAML markup via InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
	public partial class RibbonGroupAllTendon : Fluent.RibbonGroupBox
	{
		public RibbonGroupAllTendon()
		{
			this.InitializeComponent();
		}
	}
}
