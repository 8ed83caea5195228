using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.GADrawingEntities;

namespace GALVENO.JIG
{
	/// <summary>
	/// An aligned dimension shown while a point is dragged: it measures from a fixed start point
	/// to the point being dragged, which it follows.
	/// </summary>
	public class DimensionJig
	{
		private readonly IViewport viewport;
		private readonly double dimensionOffset;
		private readonly double extensionLineOffset;

		/// <param name="viewport">The viewport the dimension is shown in.</param>
		/// <param name="dimensionOffset">The dimension line's distance from the measured line.</param>
		/// <param name="extensionLineOffset">The extension lines' offset.</param>
		public DimensionJig(IViewport viewport, double dimensionOffset, double extensionLineOffset)
		{
			this.viewport = viewport;
			this.dimensionOffset = dimensionOffset;
			this.extensionLineOffset = extensionLineOffset;
			Normal = new Vector3D(0, 0, 1);
		}

		/// <summary>
		/// The normal of the plane the dimension lies in: the dragged end stays in the plane through
		/// the start point.
		/// </summary>
		public Vector3D Normal { get; set; }

		/// <summary>
		/// The dimension shown now; null while none is.
		/// </summary>
		public AlignedDimensionLine Dimension { get; private set; }

		/// <summary>
		/// Shows a dimension from start to end, in place of one shown before. Its end is a copy, so
		/// following the cursor leaves the given point where it is.
		/// </summary>
		public void CreateAlignedDimension(IPoint3D start, IPoint3D end)
		{
			ClearJig();
			ISegment3D measured = new LineSegment3D(start, new Point3D(end.X, end.Y, end.Z));
			Dimension = new AlignedDimensionLine(measured)
			{
				DimensionPosition = dimensionOffset,
				ExtensionLineOffset = extensionLineOffset,
			};
			JigManipulater.GetInstance().AddJig(viewport, Dimension);
			viewport.Invalidate();
		}

		/// <summary>
		/// Moves the dimension's end to the point, projected into the dimension's plane.
		/// </summary>
		public void UpdateEndPosition(IPoint3D point)
		{
			if (Dimension == null || point == null)
			{
				return;
			}
			ISegment3D measured = Dimension.DimensionGeometry;
			IPoint3D end = measured.EndPoint;
			Vector3D offPlane = GeomOperation.Subtract(point, measured.StartPoint);
			double height = 0.0;
			if (Normal != null && Normal.Magnitude > 0)
			{
				Vector3D unit = Normal.GetNormalized();
				height = Vector3D.DotProduct(offPlane, unit);
				end.X = point.X - (unit.DirectionX * height);
				end.Y = point.Y - (unit.DirectionY * height);
				end.Z = point.Z - (unit.DirectionZ * height);
			}
			else
			{
				end.X = point.X;
				end.Y = point.Y;
				end.Z = point.Z;
			}
			Dimension.NotifyAllChanges();
			viewport.Invalidate();
		}

		/// <summary>
		/// Takes the dimension out of the viewport.
		/// </summary>
		public void ClearJig()
		{
			if (Dimension == null)
			{
				return;
			}
			JigManipulater.GetInstance().RemoveJig(viewport, Dimension);
			Dimension = null;
			viewport.Invalidate();
		}
	}
}
