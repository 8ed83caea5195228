using CI.Geometry3D;
using CI.Math;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// The open model conversion's comparisons within a tolerance (CI.Math's and CI.Geometry3D's rules).
	/// </summary>
	public static class ValueProcessing
	{
		/// <summary>
		/// True where the value is nearer to zero than the tolerance.
		/// </summary>
		public static bool IsZero(double value, double tolerance) => Numerical.IsZero(value, tolerance);

		/// <summary>
		/// True where the values differ by the tolerance or less.
		/// </summary>
		public static bool IsEqual(double value, double other, double tolerance) => Numerical.IsEqual(value, other, tolerance);

		/// <summary>
		/// True where the value exceeds the other by the tolerance at least.
		/// </summary>
		public static bool IsGreater(double value, double other, double tolerance) => Numerical.IsGreater(value, other, tolerance);

		/// <summary>
		/// True where the value falls short of the other by the tolerance at least.
		/// </summary>
		public static bool IsLess(double value, double other, double tolerance) => Numerical.IsLesser(value, other, tolerance);

		/// <summary>
		/// True where the directions are parallel (the same or opposite) within the tolerance.
		/// </summary>
		public static bool IsParallel(Vector3D a, Vector3D b, double tolerance) => GeomOperation.IsParallel(a, b, tolerance);
	}
}
