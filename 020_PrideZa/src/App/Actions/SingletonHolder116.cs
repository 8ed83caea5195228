using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the frame's NLA check results.
	/// </summary>
	internal static class SingletonHolder116
	{
		internal static void Invoke(SMemberCheckResults checkResults, FrameNLAAnalysisResults results) => checkResults.FrameNLA = results;
	}
}
