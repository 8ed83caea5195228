using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The frame's GMNIA check results.
	/// </summary>
	internal static class SingletonHolder1173
	{
		internal static FrameNLAAnalysisResults Call(SMemberCheckResults checkResults) => checkResults.FrameGMNIA;
	}
}
