using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The result view that the action selects.
	/// </summary>
	internal static class SingletonHolder071
	{
		internal static SelectedViewEnum Invoke(SetSelectedViewAction action) => action.SelectedView;
	}
}
