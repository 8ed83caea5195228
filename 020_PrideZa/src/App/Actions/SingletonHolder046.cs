using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The input model of the project that the action opens.
	/// </summary>
	internal static class SingletonHolder046
	{
		internal static InputModel Invoke(OpenProjectAction action) => action.Data;
	}
}
