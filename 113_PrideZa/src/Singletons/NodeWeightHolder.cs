namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the weighted nodes of a beam's sections at the positions.</summary>
	internal static class NodeWeightHolder
	{
		internal static System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<System.Collections.Generic.IList<AnalysisModel.ForceInNode>>> InvokeStatic(AnalysisModel.IAnalysisModel analysisModel, SyneLin.Connections.Model.IConnectedBeam beam, System.Collections.Generic.IEnumerable<double> absPositions)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
