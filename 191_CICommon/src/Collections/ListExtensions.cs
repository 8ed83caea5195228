using System.Collections.Generic;
using System.Linq;

namespace System.Collections.CI.Common
{
	/// <summary>
	/// Copies of lists whose items are copied too.
	/// </summary>
	public static class ListExtensions
	{
		/// <summary>
		/// Returns a new list with a copy of each item; an item that cannot be copied is taken as
		/// it is.
		/// </summary>
		public static IList<T> Clone<T>(this IList<T> list)
		{
			return list.Select(item => item is ICloneable cloneable ? (T)cloneable.Clone() : item).ToList();
		}
	}
}
