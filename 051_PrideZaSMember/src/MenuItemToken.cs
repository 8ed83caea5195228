using PrideZa.AppAutomation;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the mode the member app runs in.</summary>
	internal static class MenuItemToken
	{
		internal static ApplicationMode UpdateDirectory(AppStateNotPersistent state)
		{
			return state.Mode;
		}
	}
}
