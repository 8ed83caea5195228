using GALVENO.UI.Common;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeUGeneralControl.xaml
	/// </summary>
	public partial class ShapeUGeneralControl : ObjectViewModelControlBase
	{
		/// <summary>
		/// Hosted by the U panel, which sets its data context to the cloned shape.
		/// </summary>
		public ShapeUGeneralControl()
		{
			InitializeComponent();
		}
	}
}
