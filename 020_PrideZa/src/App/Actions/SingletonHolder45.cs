using AnalysisModel;

namespace App.Actions
{
	/// <summary>
	/// Removes the analysis model's content.
	/// </summary>
	internal static class SingletonHolder45
	{
		internal static void Invoke(IAnalysisModel analysisModel) => analysisModel.Clear();
	}
}
