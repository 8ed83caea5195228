using System.Collections.Generic;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether a substructure has a state.</summary>
	internal static class PaneManagerImageEventArgs
	{
		public static bool ToggleVector(Dictionary<int, SubStructureReducerState> states, int id)
		{
			return states.ContainsKey(id);
		}
	}
}
