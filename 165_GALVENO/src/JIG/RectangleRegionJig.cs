using CI.Geometry3D;
using CI.GraphicModel;

namespace GALVENO.JIG
{
	/// <summary>
	/// RectangleRegionJig
	/// </summary>
	public class RectangleRegionJig : RegionJig
	{
		#region Constructors

		/// <summary>
		/// Parameterized Constructor to initialize RectangleRegionJig
		/// </summary>
		/// <param name="viewport"></param>
		public RectangleRegionJig(IViewport viewport) : base(viewport)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Function to get Jig Entity
		/// </summary>
		/// <param name="screenPoint"></param>
		public override JigEntityBase GetJigEntity(IPoint3D screenPoint)
		{
			// Before the first click there is no anchor corner, so no preview entity can be built
			// and the caller gets null.
			if (SegmentPoints.Count == 0)
			{
				return null;
			}
			return new RectangleJigEntity(GetWorkingPlaneMatrix(), SegmentPoints[0], screenPoint);
		}

		/// <summary>
		/// Updates the outline with a new point.
		/// </summary>
		/// <param name="screenPoint">New point</param>
		public override bool UpdateJigGeometry(IPoint3D screenPoint)
		{
			// The point is stored before the rectangle is built; the first stored point stays the
			// fixed corner and the newest one the opposite corner.
			SegmentPoints.Add(screenPoint);
			if (SegmentPoints.Count > 0)
			{
				// A null rectangle from GetRectangle makes the click fail, though the point has
				// already been added to SegmentPoints.
				IPolyLine3D polyLine = GeomOperation.GetRectangle(GetWorkingPlaneMatrix(), SegmentPoints[0], screenPoint);
				if (polyLine == null)
				{
					return false;
				}
				BaseRegion.Outline = polyLine;
			}
			return true;
		}

		/// <summary>
		/// Update Jig on mouse move.
		/// </summary>
		/// <param name="screenPoint">New point</param>
		public override void UpdateJigOnMove(IPoint3D screenPoint)
		{
			if (SegmentPoints.Count == 0)
			{
				return;
			}

			// The preview entity is created once and added to the viewport; later moves only drag
			// its end point.
			if (ClosedJig == null)
			{
				JigEntityBase entity = GetJigEntity(screenPoint);
				if (entity != null)
				{
					ClosedJig = entity.JigEntity;
					AddJigToViewport(ClosedJig);
					InvalidateViewport();
				}
			}
			else
			{
				ClosedJig.MoveEndPointTo(screenPoint);
				InvalidateViewport();
			}
		}
		#endregion Method
	}
}
