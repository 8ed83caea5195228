/*
 * Loads the XAML layout of the trapezoid's general editor and adds no behaviour beyond
 * ObjectViewModelControlBase.
 */
using GALVENO.UI.Common;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeTrapezoidGeneralControl.xaml
	/// </summary>
	public partial class ShapeTrapezoidGeneralControl : ObjectViewModelControlBase
	{
		public ShapeTrapezoidGeneralControl()
		{
			InitializeComponent();
		}
	}
}
