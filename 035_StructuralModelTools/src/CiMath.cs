using CI.Math;

namespace StructuralModelTools
{
	/// <summary>
	/// Tolerant comparisons of the reinforcement operations.
	/// </summary>
	public static class CiMath
	{
		/// <summary>True where the value is zero within the tolerance.</summary>
		public static bool EqC(double value, double tolerance)
		{
			return Numerical.IsEqual(value, 0.0, tolerance);
		}
	}
}
