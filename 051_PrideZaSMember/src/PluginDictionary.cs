using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's results: gives the results of the frame's nonlinear analysis (FrameNLA) of the check results, under both its names.</summary>
	internal static class PluginDictionary
	{
		internal static FrameNLAAnalysisResults UpdateDirectory(SMemberCheckResults checkResults)
		{
			return checkResults.FrameNLA;
		}

		internal static FrameNLAAnalysisResults ExitAddin(SMemberCheckResults checkResults)
		{
			return checkResults.FrameNLA;
		}
	}
}
