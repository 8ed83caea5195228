namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the interpolation elements' tree of an analysis model.</summary>
	internal static class Rbe3TreeHolder
	{
		internal static System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<int>> InvokeStatic(AnalysisModel.IAnalysisModel analysisModel)
		{
			// It stands for 039's AnalysisModelCreatorOperations.Rbe3Tree, which is pending with its pieces (another version of the connection model): until it builds, it gives its type's default.
			return null;
		}
	}
}
