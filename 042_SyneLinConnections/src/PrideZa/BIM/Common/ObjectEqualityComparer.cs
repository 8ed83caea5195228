using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Compares items by their own Equals (an Item compares through Item.CustomComparer).
	/// </summary>
	internal sealed class ObjectEqualityComparer : IEqualityComparer<object>
	{
		public new bool Equals(object x, object y)
		{
			return object.Equals(x, y);
		}

		public int GetHashCode(object obj)
		{
			return obj == null ? 0 : obj.GetHashCode();
		}
	}
}
