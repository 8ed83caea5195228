using PrideZa.Structure;

namespace App.Actions
{
	/// <summary>
	/// The model that the analysis of the analysis setup runs on.
	/// </summary>
	internal static class SingletonHolder723
	{
		internal static StructureModelType Call(ref SetupAnalysisType analysisType) => analysisType.ModelType;
	}
}
