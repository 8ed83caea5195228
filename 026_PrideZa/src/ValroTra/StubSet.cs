using AnalysisModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Releases an analysis model.</summary>
	internal static class StubSet
	{
		public static void ToggleVector(IAnalysisModel analysisModel)
		{
			analysisModel.Dispose();
		}
	}
}
