using System;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): whether two values are equal within a tolerance.</summary>
	internal static class Sentinel74
	{
		internal static bool Invoke(double value, double other, double tolerance)
		{
			return Math.Abs(value - other) < tolerance;
		}
	}
}
