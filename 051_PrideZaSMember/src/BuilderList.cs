using CI.ProjectData;
using PrideZa.Store.Model;
using System.Collections.Immutable;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the member data of a member store's containers.</summary>
	internal static class BuilderList
	{
		internal static ImmutableDictionary<int, IMemberData> UpdateDirectory(ContainerStorageImmutable storage)
		{
			return storage.GetImmutableDict<IMemberData>();
		}
	}
}
