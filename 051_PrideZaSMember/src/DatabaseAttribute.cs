using PrideZa.SMemberStore.States;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the member store's input.</summary>
	internal static class DatabaseAttribute
	{
		internal static InputModel UpdateDirectory(SMemberState state)
		{
			return state.InputModel;
		}

		internal static InputModel ExitAddin(SMemberState state)
		{
			return state.InputModel;
		}
	}
}
