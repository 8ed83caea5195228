using PrideZa.SMemberStore.Actions;
using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// The results drawing setup that the action sets.
	/// </summary>
	internal static class InstanceHolder057
	{
		internal static ResultsDrawingSetup Invoke(SetResultsDrawingSetupAction action) => action.ResultsDrawingSetup;
	}
}
