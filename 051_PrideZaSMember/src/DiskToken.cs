using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the materials of a dictionary.</summary>
	internal static class DiskToken
	{
		internal static IEnumerable<IMaterial> UpdateDirectory(ImmutableDictionary<int, IMaterial> materials)
		{
			return materials.Values;
		}
	}
}
