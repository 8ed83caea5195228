using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Starts an enumeration of a collection.</summary>
	internal static class PathCollection
	{
		internal static IEnumerator<T> UpdateDirectory<T>(IEnumerable<T> items)
		{
			return items.GetEnumerator();
		}
	}
}
