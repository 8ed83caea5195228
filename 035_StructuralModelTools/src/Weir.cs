namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): whether a position is not above an upper bound, within a tolerance.</summary>
	internal static class Weir
	{
		internal static bool Invoke(double value, double upperBound, double tolerance)
		{
			return value < upperBound + tolerance;
		}
	}
}
