using CI.Geometry3D;

namespace GALVENO.JIG
{
	/// <summary>
	/// A rubber band line from a fixed start point to the cursor.
	/// </summary>
	public class LineJigEntity : JigEntityBase
	{
		private readonly IPoint3D startPoint;

		public LineJigEntity(IPoint3D startPoint, IPoint3D endPoint)
		{
			this.startPoint = startPoint;
			MoveEndPointTo(endPoint);
		}

		/// <summary>
		/// The line keeps its start point and ends at a copy of the given point, so the point the
		/// caller holds is not tied to the preview.
		/// </summary>
		public override void MoveEndPointTo(IPoint3D point)
		{
			IPolyLine3D line = new PolyLine3D();
			line.Add(new LineSegment3D(startPoint, new Point3D(point.X, point.Y, point.Z)));
			Geometry = line;
		}
	}
}
