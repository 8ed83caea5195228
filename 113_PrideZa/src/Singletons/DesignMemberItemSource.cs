namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the design member that a member of the substructure stands for.</summary>
	internal static class DesignMemberItemSource
	{
		internal static CI.Common.CheckMember.IDesignMember Invoke(GALVENO.StructModel.Structure.IDesignMemberInSubStructure member)
		{
			return member.DesignMember;
		}
	}
}
