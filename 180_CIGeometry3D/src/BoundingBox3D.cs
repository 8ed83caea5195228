namespace CI.Geometry3D
{
	/// <summary>
	/// The box along the global axes that holds the points it is inflated by.
	/// </summary>
	public class BoundingBox3D
	{
		public BoundingBox3D()
		{
			MinimumValue = new Point3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
			MaximumValue = new Point3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
		}

		/// <summary>
		/// A copy of the box, which grows apart from it.
		/// </summary>
		public BoundingBox3D(BoundingBox3D source)
		{
			MinimumValue = new Point3D(source.MinX, source.MinY, source.MinZ);
			MaximumValue = new Point3D(source.MaxX, source.MaxY, source.MaxZ);
		}

		/// <summary>
		/// The box around the point that reaches the tolerance from it along each axis.
		/// </summary>
		public BoundingBox3D(IPoint3D point, double tolerance)
		{
			MinimumValue = new Point3D(point.X - tolerance, point.Y - tolerance, point.Z - tolerance);
			MaximumValue = new Point3D(point.X + tolerance, point.Y + tolerance, point.Z + tolerance);
		}

		public IPoint3D MinimumValue { get; set; }

		public IPoint3D MaximumValue { get; set; }

		/// <summary>
		/// Grows the box so that it holds the point.
		/// </summary>
		public void Inflate(IPoint3D point)
		{
			MinimumValue = new Point3D(System.Math.Min(MinimumValue.X, point.X), System.Math.Min(MinimumValue.Y, point.Y), System.Math.Min(MinimumValue.Z, point.Z));
			MaximumValue = new Point3D(System.Math.Max(MaximumValue.X, point.X), System.Math.Max(MaximumValue.Y, point.Y), System.Math.Max(MaximumValue.Z, point.Z));
		}

		public void Add(IPoint3D point) => Inflate(point);

		/// <summary>
		/// Grows the box so that it holds the segment: its end points, and an arc's points along it.
		/// </summary>
		public void Inflate(ISegment3D segment)
		{
			var points = new System.Collections.Generic.List<IPoint3D>();
			GeomOperation.ConvertPolylineToPointList(new PolyLine3D(new[] { segment }), points, true, 5.0);
			foreach (IPoint3D point in points)
			{
				Inflate(point);
			}
		}

		/// <summary>
		/// True where the two boxes overlap or touch.
		/// </summary>
		public bool Intersects(BoundingBox3D other)
		{
			return MinX <= other.MaxX && other.MinX <= MaxX
				&& MinY <= other.MaxY && other.MinY <= MaxY
				&& MinZ <= other.MaxZ && other.MinZ <= MaxZ;
		}

		public double MinX { get => MinimumValue.X; set => MinimumValue = new Point3D(value, MinimumValue.Y, MinimumValue.Z); }

		public double MinY { get => MinimumValue.Y; set => MinimumValue = new Point3D(MinimumValue.X, value, MinimumValue.Z); }

		public double MinZ { get => MinimumValue.Z; set => MinimumValue = new Point3D(MinimumValue.X, MinimumValue.Y, value); }

		public double MaxX { get => MaximumValue.X; set => MaximumValue = new Point3D(value, MaximumValue.Y, MaximumValue.Z); }

		public double MaxY { get => MaximumValue.Y; set => MaximumValue = new Point3D(MaximumValue.X, value, MaximumValue.Z); }

		public double MaxZ { get => MaximumValue.Z; set => MaximumValue = new Point3D(MaximumValue.X, MaximumValue.Y, value); }

		/// <summary>
		/// The size along the global x.
		/// </summary>
		public double Length => MaxX - MinX;

		/// <summary>
		/// The size along the global y.
		/// </summary>
		public double Width => MaxY - MinY;
	}
}
