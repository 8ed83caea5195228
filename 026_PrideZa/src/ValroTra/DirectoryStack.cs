using System.Collections.Generic;
using System.Collections.Immutable;
using GALVENO.StructModel.Structure;

namespace ValroTra
{
	/// <summary>A holder of the project service: The connection points of a dictionary.</summary>
	internal static class DirectoryStack
	{
		public static IEnumerable<IConnectionPoint> ToggleVector(ImmutableDictionary<int, IConnectionPoint> points)
		{
			return points.Values;
		}
	}
}
