using System;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): pairs two texts.</summary>
	internal static class BookmarkConverter
	{
		internal static Tuple<string, string> UpdateDirectory(string first, string second)
		{
			return Tuple.Create(first, second);
		}
	}
}
