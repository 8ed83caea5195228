using System.Collections.Generic;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The state of a connection.</summary>
	internal static class ResourceLoaderImageEventArgs
	{
		public static RState ToggleVector(ref KeyValuePair<int, RState> pair)
		{
			return pair.Value;
		}
	}
}
