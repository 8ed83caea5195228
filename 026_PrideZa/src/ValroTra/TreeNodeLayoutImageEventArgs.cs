using System.Collections.Generic;
using System.Collections.Immutable;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The state's saved item positions.</summary>
	internal static class TreeNodeLayoutImageEventArgs
	{
		public static ImmutableDictionary<SelectedItemType, List<int>> ToggleVector(State state)
		{
			return state.SavedPositions;
		}
	}
}
