using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The input model of the project that the action creates.
	/// </summary>
	internal static class InstanceHolder0622
	{
		internal static InputModel Invoke(CreateProjectAction action) => action.Data;
	}
}
