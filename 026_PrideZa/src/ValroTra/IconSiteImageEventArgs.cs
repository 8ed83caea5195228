using System.Collections.Generic;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The connections' states by id.</summary>
	internal static class IconSiteImageEventArgs
	{
		public static Dictionary<int, RState> ToggleVector(ReducerState reducerState)
		{
			return reducerState.States;
		}
	}
}
