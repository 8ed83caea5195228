using CI.ProjectData;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the member data of a dictionary.</summary>
	internal static class DeviceTree
	{
		internal static IEnumerable<IMemberData> UpdateDirectory(ImmutableDictionary<int, IMemberData> memberData)
		{
			return memberData.Values;
		}

		internal static IEnumerable<IMemberData> ExitAddin(ImmutableDictionary<int, IMemberData> memberData)
		{
			return memberData.Values;
		}
	}
}
