namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's analysis model.</summary>
	internal static class c25ccc249856fbe6f1851aaeea7921bfd
	{
		internal static AnalysisModel.IAnalysisModel Invoke(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return inputParam.AnalysisModel;
		}
	}
}
