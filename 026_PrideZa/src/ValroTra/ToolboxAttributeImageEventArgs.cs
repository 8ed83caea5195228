using System.Collections.Generic;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The ids of the substructures.</summary>
	internal static class ToolboxAttributeImageEventArgs
	{
		public static IEnumerable<int> ToggleVector(Dictionary<int, SubStructureReducerState> states)
		{
			return states.Keys;
		}
	}
}
