using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// A copy of the view state for the reducer to change, so the earlier state keeps its own values.
	/// </summary>
	internal static class SingletonHolder563
	{
		internal static AppStateNotPersistent Invoke(AppStateNotPersistent state) => state.GetShallowCopy();
	}
}
