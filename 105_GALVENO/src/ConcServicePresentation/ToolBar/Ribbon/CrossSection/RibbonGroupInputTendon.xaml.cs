/*
 * Constructs this Fluent ribbon group box by loading its XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
	public partial class RibbonGroupInputTendon : Fluent.RibbonGroupBox
	{
		public RibbonGroupInputTendon()
		{
			this.InitializeComponent();
		}
	}
}
