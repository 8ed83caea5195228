namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the plate id of a weld's side.</summary>
	internal static class Holder123
	{
		internal static int InvokeStatic(int uniqueId, bool opositeSide)
		{
			// It stands for 039's AnalysisModelCreatorOperations.GetProperWeldPlateId, which is pending with its pieces (another version of the connection model): until it builds, it gives its type's default.
			return 0;
		}
	}
}
