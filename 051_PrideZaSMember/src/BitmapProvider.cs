using System;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: tells whether a value is zero, within a tolerance.</summary>
	internal static class BitmapProvider
	{
		internal static bool UpdateDirectory(double value, double tolerance)
		{
			return Math.Abs(value) < tolerance;
		}
	}
}
