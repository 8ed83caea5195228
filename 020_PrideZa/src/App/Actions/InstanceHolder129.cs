using PrideZa.SMemberStore.Actions;

namespace App.Actions
{
	/// <summary>
	/// The load case that the action deletes.
	/// </summary>
	internal static class InstanceHolder129
	{
		internal static int Invoke(DeleteLoadCaseAction action) => action.LoadCaseId;
	}
}
