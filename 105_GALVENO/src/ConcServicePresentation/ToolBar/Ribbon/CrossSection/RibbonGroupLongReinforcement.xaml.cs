/*
 * Sets up this Fluent ribbon group box by loading its XAML markup in InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
	public partial class RibbonGroupLongReinforcement : Fluent.RibbonGroupBox
	{
		public RibbonGroupLongReinforcement()
		{
			this.InitializeComponent();
		}
	}
}
