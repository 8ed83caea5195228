using System;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): whether a value is zero within a tolerance.</summary>
	internal static class InstanceHolder1144
	{
		internal static bool Invoke(double value, double tolerance)
		{
			return Math.Abs(value) < tolerance;
		}
	}
}
