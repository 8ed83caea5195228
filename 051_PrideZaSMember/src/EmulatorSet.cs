using GALVENO.StructModel.Libraries.Material;
using PrideZa.Store.Model;
using System.Collections.Immutable;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the materials of a member store's containers.</summary>
	internal static class EmulatorSet
	{
		internal static ImmutableDictionary<int, IMaterial> UpdateDirectory(ContainerStorageImmutable storage)
		{
			return storage.Materials;
		}
	}
}
