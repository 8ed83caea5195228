using AnalysisModel;
using SyneLin.DRDesign.Nonconformity;

namespace Singletons
{
	/// <summary>
	/// The analysis model of the reinforcement area optimization, with its result path and
	/// nonconformities, kept by the model provider under the "default" key.
	/// </summary>
	class AreaOptimizationEntry : ModelCollectionBase
	{
		internal AreaOptimizationEntry(string modelPath, IAnalysisModel analysisModel,
			DRModel2DNonConformities nonconformities) : base(modelPath, analysisModel, nonconformities)
		{
		}
	}
}
