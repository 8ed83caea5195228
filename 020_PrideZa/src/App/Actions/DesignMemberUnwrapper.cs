using CI.Common.CheckMember;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The design member that a member of a substructure stands for.
	/// </summary>
	internal static class DesignMemberUnwrapper
	{
		internal static IDesignMember Invoke(IDesignMemberInSubStructure member) => member.DesignMember;
	}
}
