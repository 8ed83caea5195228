namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's analysis model.</summary>
	internal static class InputAnalysisModel
	{
		internal static AnalysisModel.IAnalysisModel Invoke(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return inputParam.AnalysisModel;
		}
	}
}
