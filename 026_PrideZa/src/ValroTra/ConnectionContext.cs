using AnalysisModel;
using GALVENO.Services.Common;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the analysis model of the service input.</summary>
	internal static class ConnectionContext
	{
		public static void ToggleVector(IServiceInputParam inputParam, IAnalysisModel analysisModel)
		{
			inputParam.AnalysisModel = analysisModel;
		}
	}
}
