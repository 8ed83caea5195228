using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.Store.Model;
using System.Collections.Immutable;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="RegistryHelper"/> (declared with its field only), given to it as a static extension member: gives the cross-sections of a member store's containers.
	/// </summary>
	internal static class RegistryHelperHolder
	{
		extension(RegistryHelper)
		{
			internal static ImmutableDictionary<int, ICrossSection> UpdateDirectory(ContainerStorageImmutable storage)
			{
				return storage.CrossSections;
			}
		}
	}
}
