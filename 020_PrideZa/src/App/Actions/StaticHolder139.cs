using PrideZa.SMemberStore.Actions;

namespace App.Actions
{
	/// <summary>
	/// The load case of the buckling shape that the action makes current.
	/// </summary>
	internal static class StaticHolder139
	{
		internal static int Invoke(SetCurrentStabilityShape action) => action.LoadCaseId;
	}
}
