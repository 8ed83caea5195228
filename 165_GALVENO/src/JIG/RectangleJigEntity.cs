using CI.Geometry3D;

namespace GALVENO.JIG
{
	/// <summary>
	/// A rubber band rectangle in the working plane, from a fixed corner to the cursor.
	/// </summary>
	public class RectangleJigEntity : JigEntityBase
	{
		private readonly Matrix44 workingPlane;
		private readonly IPoint3D firstCorner;

		public RectangleJigEntity(Matrix44 workingPlane, IPoint3D firstCorner, IPoint3D oppositeCorner)
		{
			this.workingPlane = workingPlane;
			this.firstCorner = firstCorner;
			MoveEndPointTo(oppositeCorner);
		}

		/// <summary>
		/// The rectangle is rebuilt over the fixed corner and the new opposite corner; where no
		/// rectangle can be made (both corners on one line of the plane) the last one stays drawn.
		/// </summary>
		public override void MoveEndPointTo(IPoint3D point)
		{
			IPolyLine3D rectangle = GeomOperation.GetRectangle(workingPlane, firstCorner, point);
			if (rectangle != null)
			{
				Geometry = rectangle;
			}
		}
	}
}
