/*
 * Constructs this Fluent ribbon group box by loading its XAML markup through InitializeComponent;
 * no further setup happens here.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint.ToolBar.Ribbon;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
	public partial class RibbonGroupCalculation : Fluent.RibbonGroupBox
	{
		public RibbonGroupCalculation()
		{
			this.InitializeComponent();
		}
	}
}
