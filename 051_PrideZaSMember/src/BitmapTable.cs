using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives an enumeration's current item.</summary>
	internal static class BitmapTable
	{
		internal static T UpdateDirectory<T>(IEnumerator<T> enumerator)
		{
			return enumerator.Current;
		}
	}
}
