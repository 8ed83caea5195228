using System;
using System.Collections.Generic;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether the list holds the container id.</summary>
	internal static class GroupConverterImageEventArgs
	{
		public static bool ToggleVector(List<Guid> list, Guid item)
		{
			return list.Contains(item);
		}
	}
}
