using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's results: gives the results of the frame's geometrically and materially nonlinear analysis (FrameGMNIA) of the check results, under both its names.</summary>
	internal static class DirectoryOptions
	{
		internal static FrameNLAAnalysisResults UpdateDirectory(SMemberCheckResults checkResults)
		{
			return checkResults.FrameGMNIA;
		}

		internal static FrameNLAAnalysisResults ExitAddin(SMemberCheckResults checkResults)
		{
			return checkResults.FrameGMNIA;
		}
	}
}
