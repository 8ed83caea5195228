namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the weighted nodes of a beam's sections at the positions.</summary>
	internal static class NodeWeightHolder
	{
		internal static System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<System.Collections.Generic.IList<AnalysisModel.ForceInNode>>> InvokeStatic(AnalysisModel.IAnalysisModel analysisModel, SyneLin.Connections.Model.IConnectedBeam beam, System.Collections.Generic.IEnumerable<double> absPositions)
		{
			// It stands for 039's AnalysisModelCreatorOperations.GetNodeWeightSection, which is pending with its pieces (another version of the connection model): until it builds, it gives its type's default.
			return null;
		}
	}
}
