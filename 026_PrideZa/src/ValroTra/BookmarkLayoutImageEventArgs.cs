using System.Collections.Immutable;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The state's log of changed items.</summary>
	internal static class BookmarkLayoutImageEventArgs
	{
		public static ImmutableList<ChangedItemRecord> ToggleVector(State state)
		{
			return state.ItemsChangeLog;
		}
	}
}
