using System.Collections.Generic;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reads a value of the dictionary when its key is there.</summary>
	internal static class ImageTree
	{
		public static bool ToggleVector(IDictionary<int, object> dictionary, int key, ref object value)
		{
			return dictionary.TryGetValue(key, out value);
		}
	}
}
