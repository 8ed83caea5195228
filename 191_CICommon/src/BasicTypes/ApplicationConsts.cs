
namespace CI.BasicTypes
{
	/// <summary>
	/// The program's comparisons of numbers within a tolerance.
	/// </summary>
	public static class ApplicationConsts
	{
		/// <summary>
		/// True when the two values lie within <paramref name="tolerance"/> of each other.
		/// </summary>
		public static bool CompareDoubles(double first, double second, double tolerance)
		{
			return System.Math.Abs(first - second) <= tolerance;
		}
	}
}
