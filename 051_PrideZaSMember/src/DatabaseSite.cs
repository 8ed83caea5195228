using PrideZa.SMemberStore.States;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the member store's state that is not saved.</summary>
	internal static class DatabaseSite
	{
		internal static AppStateNotPersistent UpdateDirectory(SMemberState state)
		{
			return state.AppStateNotPersistent;
		}
	}
}
