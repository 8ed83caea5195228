using GALVENO.UI.Common;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeZGeneralControl.xaml
	/// </summary>
	public partial class ShapeZGeneralControl : ObjectViewModelControlBase
	{
		/// <summary>
		/// Hosted by the Z panel, which sets its data context to the cloned shape.
		/// </summary>
		public ShapeZGeneralControl()
		{
			InitializeComponent();
		}
	}
}
