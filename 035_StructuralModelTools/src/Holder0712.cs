using System;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): whether two positions are equal within a tolerance.</summary>
	internal static class Holder0712
	{
		internal static bool Invoke(double value, double other, double tolerance)
		{
			return Math.Abs(value - other) < tolerance;
		}
	}
}
