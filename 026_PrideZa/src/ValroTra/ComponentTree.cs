using AnalysisModel;
using GALVENO.Services.Common;

namespace ValroTra
{
	/// <summary>A holder of the project service: The analysis model of the service input.</summary>
	internal static class ComponentTree
	{
		public static IAnalysisModel ToggleVector(IServiceInputParam inputParam)
		{
			return inputParam.AnalysisModel;
		}
	}
}
