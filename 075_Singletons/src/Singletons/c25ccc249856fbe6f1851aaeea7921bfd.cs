namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's analysis model.</summary>
	internal static class c25ccc249856fbe6f1851aaeea7921bfd
	{
		internal static AnalysisModel.IAnalysisModel c4b4a9b57e2cf43911d0d352e2916ab93(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return inputParam.AnalysisModel;
		}
	}
}
