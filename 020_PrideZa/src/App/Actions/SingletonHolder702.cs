using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The frame's nonlinear (NLA) check results.
	/// </summary>
	internal static class SingletonHolder702
	{
		internal static FrameNLAAnalysisResults Call(SMemberCheckResults checkResults) => checkResults.FrameNLA;
	}
}
