using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the frame's GMNIA check results.
	/// </summary>
	internal static class SingletonHolder832
	{
		internal static void Invoke(SMemberCheckResults checkResults, FrameNLAAnalysisResults results) => checkResults.FrameGMNIA = results;
	}
}
