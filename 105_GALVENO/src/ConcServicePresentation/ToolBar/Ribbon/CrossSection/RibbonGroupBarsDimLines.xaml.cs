/*
 * Sets up this Fluent ribbon group box by loading its XAML markup in InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
	public partial class RibbonGroupBarsDimLines : Fluent.RibbonGroupBox
	{
		public RibbonGroupBarsDimLines()
		{
			this.InitializeComponent();
		}
	}
}
