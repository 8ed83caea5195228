using PrideZa.Structure;

namespace App.Actions
{
	/// <summary>
	/// Sets the model that the analysis of the analysis setup runs on.
	/// </summary>
	internal static class SingletonHolder18
	{
		internal static void Call(ref SetupAnalysisType analysisType, StructureModelType modelType) => analysisType.ModelType = modelType;
	}
}
