using System.Collections.Generic;
using System.Collections.Immutable;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The number of saved item positions.</summary>
	internal static class DeviceInfoImageEventArgs
	{
		public static int ToggleVector(ImmutableDictionary<SelectedItemType, List<int>> positions)
		{
			return positions.Count;
		}
	}
}
