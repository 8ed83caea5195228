namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Comparing numbers with a tolerance.
	/// </summary>
	internal static class MathHelper
	{
		public static bool IsLessOrEqual(double a, double b, double tolerance)
		{
			return a <= b + tolerance;
		}
	}
}
