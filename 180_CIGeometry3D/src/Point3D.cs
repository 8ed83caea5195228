namespace CI.Geometry3D
{
	/// <summary>
	/// A point of the 3D space; a model item, which the handlers store and give a node.
	/// </summary>
	public class Point3D : CI.DataModel.ElementBase, IPoint3D
	{
		public Point3D()
		{
		}

		public Point3D(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public Point3D(IPoint3D source)
			: this(source.X, source.Y, source.Z)
		{
		}

		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }

		/// <summary>Sets the x coordinate.</summary>
		public void SetX(double x) => X = x;

		/// <summary>Sets the y coordinate.</summary>
		public void SetY(double y) => Y = y;

		/// <summary>Sets the z coordinate.</summary>
		public void SetZ(double z) => Z = z;

		/// <summary>
		/// Moves the point by the vector times the value.
		/// </summary>
		public void Translate(Vector3D vector, double value = 1.0)
		{
			X += vector.DirectionX * value;
			Y += vector.DirectionY * value;
			Z += vector.DirectionZ * value;
		}

		public static Point3D Create(double x, double y, double z)
		{
			return new Point3D(x, y, z);
		}

		public static double Distance(IPoint3D a, IPoint3D b)
		{
			return GeomOperation.Distance(a, b);
		}

		public static bool AreSame(IPoint3D a, IPoint3D b, double tolerance)
		{
			return GeomOperation.Distance(a, b) <= tolerance;
		}

		public static Vector3D operator -(Point3D a, Point3D b)
		{
			return GeomOperation.Subtract(a, b);
		}

		public static Point3D operator +(Point3D point, Vector3D vector)
		{
			return new Point3D(point.X + vector.DirectionX, point.Y + vector.DirectionY, point.Z + vector.DirectionZ);
		}

		public static Point3D operator -(Point3D point, Vector3D vector)
		{
			return new Point3D(point.X - vector.DirectionX, point.Y - vector.DirectionY, point.Z - vector.DirectionZ);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}; {1}; {2}]", X, Y, Z);
		}

		/// <summary>
		/// True where the points are nearer than the tolerance.
		/// </summary>
		public bool IsAlmostEqual(IPoint3D other, double tolerance) => AreSame(this, other, tolerance);
	}
}
