using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether the state's connections changed.</summary>
	internal static class BookmarkLoaderImageEventArgs
	{
		public static bool ToggleVector(State state)
		{
			return state.ConnectionsChanged;
		}
	}
}
