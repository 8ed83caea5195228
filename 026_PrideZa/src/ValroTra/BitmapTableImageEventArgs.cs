using System.Collections.Generic;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The id of a connection's state.</summary>
	internal static class BitmapTableImageEventArgs
	{
		public static int ToggleVector(ref KeyValuePair<int, RState> pair)
		{
			return pair.Key;
		}
	}
}
