/*
 * Lets callers replace a null list with a new, empty List<T>.
 */
using System.Collections.Generic;
using CI.BasicTypes;

namespace PrideZa.Services
{
	public static class Extensions
	{
		public static IList<T> EnsureNotNull<T>(this IList<T> list)
		{
			return list ?? new List<T>();
		}
	}
}
