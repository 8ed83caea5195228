using System.Collections.Generic;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The substructures' states by id.</summary>
	internal static class ResourceFactoryImageEventArgs
	{
		public static Dictionary<int, SubStructureReducerState> ToggleVector(SubStructureStates substructures)
		{
			return substructures.States;
		}
	}
}
