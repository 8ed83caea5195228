using CI.Common.CheckMember;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the design member of a substructure's design member.</summary>
	internal static class ControlStream
	{
		internal static IDesignMember UpdateDirectory(IDesignMemberInSubStructure member)
		{
			return member.DesignMember;
		}
	}
}
