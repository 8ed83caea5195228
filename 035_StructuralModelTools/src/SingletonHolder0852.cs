namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): whether a position is not below a lower bound, within a tolerance.</summary>
	internal static class SingletonHolder0852
	{
		internal static bool Invoke(double value, double lowerBound, double tolerance)
		{
			return value > lowerBound - tolerance;
		}
	}
}
