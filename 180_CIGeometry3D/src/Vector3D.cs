namespace CI.Geometry3D
{
	/// <summary>
	/// A free vector of the 3D space.
	/// </summary>
	public class Vector3D
	{
		public Vector3D()
		{
		}

		public Vector3D(double x, double y, double z)
		{
			DirectionX = x;
			DirectionY = y;
			DirectionZ = z;
		}

		public Vector3D(Vector3D source)
			: this(source.DirectionX, source.DirectionY, source.DirectionZ)
		{
		}

		/// <summary>
		/// Takes the direction of the source vector.
		/// </summary>
		public void CopyFrom(Vector3D source)
		{
			Set(source.DirectionX, source.DirectionY, source.DirectionZ);
		}

		public double DirectionX { get; set; }

		public double DirectionY { get; set; }

		public double DirectionZ { get; set; }

		public double X { get => DirectionX; set => DirectionX = value; }

		public double Y { get => DirectionY; set => DirectionY = value; }

		public double Z { get => DirectionZ; set => DirectionZ = value; }

		public double Magnitude => System.Math.Sqrt(DotProduct(this, this));

		/// <summary>
		/// The unit vector of this direction, a new vector: this one keeps its length, as the callers
		/// read it again after normalizing (a load's half-lengths, a tendon loss's vector); a zero
		/// vector gives a zero vector.
		/// </summary>
		public Vector3D Normalize
		{
			get
			{
				double length = Magnitude;
				return length > 0.0 ? new Vector3D(DirectionX / length, DirectionY / length, DirectionZ / length) : new Vector3D(this);
			}
		}

		/// <summary>
		/// True where the two vectors lie on one line (the same or the opposite direction).
		/// </summary>
		public bool IsCollinear(Vector3D other, double epsilon)
		{
			return GeomOperation.IsCollinear(this, other, epsilon);
		}

		/// <summary>
		/// True when each component of this vector lies within tolerance of the other's.
		/// </summary>
		public bool MathCloseTo(Vector3D other, double tolerance)
		{
			return System.Math.Abs(DirectionX - other.DirectionX) <= tolerance
				&& System.Math.Abs(DirectionY - other.DirectionY) <= tolerance
				&& System.Math.Abs(DirectionZ - other.DirectionZ) <= tolerance;
		}

		/// <summary>
		/// The same test under the name 035's design member tool calls.
		/// </summary>
		public bool IsEqual(Vector3D other, double tolerance) => MathCloseTo(other, tolerance);

		/// <summary>
		/// The unit vector of this direction, this vector unchanged.
		/// </summary>
		public Vector3D GetNormalized()
		{
			return Normalize;
		}

		public void Set(double x, double y, double z)
		{
			DirectionX = x;
			DirectionY = y;
			DirectionZ = z;
		}

		public double GetLength()
		{
			return Magnitude;
		}

		public void Assign(double x, double y, double z)
		{
			Set(x, y, z);
		}

		public static double DotProduct(Vector3D a, Vector3D b)
		{
			return a.DirectionX * b.DirectionX + a.DirectionY * b.DirectionY + a.DirectionZ * b.DirectionZ;
		}

		public static Vector3D CrossProduct(Vector3D a, Vector3D b)
		{
			return new Vector3D(
				a.DirectionY * b.DirectionZ - a.DirectionZ * b.DirectionY,
				a.DirectionZ * b.DirectionX - a.DirectionX * b.DirectionZ,
				a.DirectionX * b.DirectionY - a.DirectionY * b.DirectionX);
		}

		public static Vector3D Add(Vector3D a, Vector3D b)
		{
			return a + b;
		}

		public static Vector3D Subtract(IPoint3D end, IPoint3D start)
		{
			return GeomOperation.Subtract(end, start);
		}

		/// <summary>The difference a - b (the other name of the builders' pieces).</summary>
		public static Vector3D Substraction(Vector3D a, Vector3D b) => a - b;

		/// <summary>The vector from b to a.</summary>
		public static Vector3D Substraction(IPoint3D a, IPoint3D b) => Subtract(a, b);

		public static Vector3D operator +(Vector3D a, Vector3D b)
		{
			return new Vector3D(a.DirectionX + b.DirectionX, a.DirectionY + b.DirectionY, a.DirectionZ + b.DirectionZ);
		}

		public static Vector3D operator -(Vector3D a, Vector3D b)
		{
			return new Vector3D(a.DirectionX - b.DirectionX, a.DirectionY - b.DirectionY, a.DirectionZ - b.DirectionZ);
		}

		public static Vector3D operator -(Vector3D a)
		{
			return new Vector3D(-a.DirectionX, -a.DirectionY, -a.DirectionZ);
		}

		public static Vector3D operator *(Vector3D a, double factor)
		{
			return new Vector3D(a.DirectionX * factor, a.DirectionY * factor, a.DirectionZ * factor);
		}

		public static Vector3D operator *(double factor, Vector3D a)
		{
			return a * factor;
		}

		/// <summary>The dot product.</summary>
		public static double operator |(Vector3D a, Vector3D b)
		{
			return DotProduct(a, b);
		}

		/// <summary>The cross product.</summary>
		public static Vector3D operator *(Vector3D a, Vector3D b)
		{
			return CrossProduct(a, b);
		}

		public static Vector3D operator /(Vector3D a, double divisor)
		{
			return new Vector3D(a.DirectionX / divisor, a.DirectionY / divisor, a.DirectionZ / divisor);
		}

		/// <summary>The vector as a WPF vector.</summary>
		public static explicit operator System.Windows.Media.Media3D.Vector3D(Vector3D vector)
		{
			return new System.Windows.Media.Media3D.Vector3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}; {1}; {2}]", DirectionX, DirectionY, DirectionZ);
		}

		public double Length => Magnitude;

		public double GetLenX() => DirectionX;

		public double GetLenY() => DirectionY;

		public double GetLenZ() => DirectionZ;
	}
}
