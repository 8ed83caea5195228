using System.Windows;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Comparing cross-section bounds.
	/// </summary>
	internal static class RectExtensions
	{
		private const double Tolerance = 1e-9;

		/// <summary>
		/// Two bounds are equal when their sides lie within the tolerance of each other.
		/// </summary>
		public static bool IsEqual(Rect a, Rect b)
		{
			return System.Math.Abs(a.Left - b.Left) <= Tolerance
				&& System.Math.Abs(a.Top - b.Top) <= Tolerance
				&& System.Math.Abs(a.Width - b.Width) <= Tolerance
				&& System.Math.Abs(a.Height - b.Height) <= Tolerance;
		}
	}
}
