using System.Collections.Generic;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets a value of the dictionary under its key.</summary>
	internal static class Selection
	{
		public static void ToggleVector(IDictionary<int, object> dictionary, int key, object value)
		{
			dictionary[key] = value;
		}
	}
}
