/*
 * Hosts a cross-section view whose inner shape element follows the data: whenever the control's
 * data context becomes an ICrossSection, the shape's own data context is bound to the geometry of
 * that section's first component.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using GALVENO.UI.Common;
using GALVENO.StructModel.Libraries.CrossSection;
namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	public partial class CrossSection2UcControl : GALVENO.UI.Common.ObjectViewModelControlBase
	{
		public CrossSection2UcControl()
		{
			this.InitializeComponent();
			DataContextChanged += new DependencyPropertyChangedEventHandler(CrossSection2UcPresenterDataContextChanged);
		}

		void CrossSection2UcPresenterDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if(e.NewValue is ICrossSection){
				Binding binding = new Binding();
				var cs = e.NewValue as ICrossSection;
				
				binding.Source = cs.Components.Items[0].Geometry;
				shape.SetBinding(DataContextProperty, binding);
			}
		}
	}
}
