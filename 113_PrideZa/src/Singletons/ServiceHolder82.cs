namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the design member of a member's model.</summary>
	internal static class ServiceHolder82
	{
		internal static GALVENO.StructModel.Structure.IDesignMemberInSubStructure Invoke(SyneLin.Connections.Structure.IMemberInSubstructureModel memberModel)
		{
			return memberModel.DesignMember;
		}
	}
}
