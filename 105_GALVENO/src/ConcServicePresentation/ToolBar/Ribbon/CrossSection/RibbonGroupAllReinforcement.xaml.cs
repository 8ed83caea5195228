/*
 * Builds this Fluent ribbon group box only by loading its XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
	public partial class RibbonGroupAllReinforcement : Fluent.RibbonGroupBox
	{
		public RibbonGroupAllReinforcement()
		{
			this.InitializeComponent();
		}
	}
}
