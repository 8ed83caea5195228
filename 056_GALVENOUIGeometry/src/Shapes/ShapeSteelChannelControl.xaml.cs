using CI.Geometry2D;
using GALVENO.UI.Common;

namespace GALVENO.UI.Geometry.Shapes
{
	/// <summary>
	/// The panel of a steel channel's shape (056's GeomItemsPresentModule registers it for the
	/// channel, 083's CrossSection2UcControl shows a double channel's first component through it).
	/// Written after its sibling shape panels (BeamShapeZDegenControl): its markup is empty and it
	/// edits a copy of the shape it is given.
	/// </summary>
	public partial class ShapeSteelChannelControl : ObjectViewModelControlBase
	{
		public ShapeSteelChannelControl()
		{
			InitializeComponent();
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			// A new shape is copied, so edits touch only the copy; the same shape keeps its copy.
			if (newValue == null || oldValue == newValue)
			{
				return;
			}

			DataContext = ((IRegion2D)newValue).Clone();
		}
	}
}
