using System.Collections.Generic;
using CI.Common;

namespace ValroTra
{
	/// <summary>A holder of the project service: The shared values by number.</summary>
	internal static class IconFactory
	{
		public static IDictionary<int, object> ToggleVector(DE values)
		{
			return values.Data;
		}
	}
}
