using PrideZa.AppAutomation;
using PrideZa.SMemberStore.Actions;

namespace App.Actions
{
	/// <summary>
	/// The mode the action opens the project in.
	/// </summary>
	internal static class SingletonHolder094
	{
		internal static ApplicationMode Invoke(OpenProjectAction action) => action.Mode;
	}
}
