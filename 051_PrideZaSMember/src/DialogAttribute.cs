using System;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): adds an item to a list of pairs of texts.</summary>
	internal static class DialogAttribute
	{
		internal static void UpdateDirectory(List<Tuple<string, string>> list, Tuple<string, string> item)
		{
			list.Add(item);
		}
	}
}
