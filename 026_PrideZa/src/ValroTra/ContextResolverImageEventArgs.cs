using System.Collections.Generic;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The state of a substructure.</summary>
	internal static class ContextResolverImageEventArgs
	{
		public static SubStructureReducerState ToggleVector(Dictionary<int, SubStructureReducerState> states, int id)
		{
			return states[id];
		}
	}
}
