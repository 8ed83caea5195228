using AnalysisModel;
using SyneLin.DRDesign.Nonconformity;

namespace Singletons
{
	/// <summary>
	/// The analysis model of the (linear) topology optimization, with its result path and
	/// nonconformities, kept by the model provider under the "default" key.
	/// </summary>
	class TopologyOptimizationEntry : ModelCollectionBase
	{
		internal TopologyOptimizationEntry(string modelPath, IAnalysisModel analysisModel,
			DRModel2DNonConformities nonconformities) : base(modelPath, analysisModel, nonconformities)
		{
		}
	}
}
