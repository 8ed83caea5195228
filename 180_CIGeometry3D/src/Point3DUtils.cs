namespace CI.Geometry3D
{
	/// <summary>
	/// Comparisons and differences of 3D points.
	/// </summary>
	public static class Point3DUtils
	{
		/// <summary>
		/// True when the points are no farther apart than the tolerance.
		/// </summary>
		public static bool AreEqual(IPoint3D a, IPoint3D b, double tolerance)
		{
			return a.Distance(b) <= tolerance;
		}

		/// <summary>
		/// The vector from the point start to the point end.
		/// </summary>
		public static Vector3D Substract(this IPoint3D end, IPoint3D start)
		{
			return GeomOperation.Subtract(end, start);
		}
	}
}
