using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The input model of the project that the action assigns.
	/// </summary>
	internal static class InstanceHolder0222
	{
		internal static InputModel Invoke(AssignProjectAction action) => action.Data;
	}
}
