namespace CI.Geometry3D
{
	/// <summary>
	/// A point on a polyline at a relative position of its length. Its coordinates follow the
	/// polyline; a point on no polyline keeps the coordinates that are set.
	/// </summary>
	public class PointOnLine : IPointOnLine
	{
		private readonly Point3D free = new Point3D();

		public PointOnLine()
		{
		}

		public PointOnLine(IPolyLine3D polyLine, double position)
		{
			PolyLine = polyLine;
			Position = position;
		}

		public IPolyLine3D PolyLine { get; set; }

		public double Position { get; set; }

		public int Id { get; set; }

		public double X { get => Location.X; set => free.X = value; }

		public double Y { get => Location.Y; set => free.Y = value; }

		public double Z { get => Location.Z; set => free.Z = value; }

		private IPoint3D Location => (PolyLine != null && PolyLine.Count > 0 ? GeomOperation.GetPointOnPolyLine(PolyLine, Position) : null) ?? free;
	}
}
