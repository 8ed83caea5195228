using CI.Common.CheckMember;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConcreteBuilder
{
	/// <summary>
	/// A place on a design member: the member (of the design member's members) it lies on and the
	/// relative position (0 to 1) along that member.
	/// </summary>
	public class DesignMemberPosition
	{
		public DesignMemberPosition(IDesignMember designMember, IMember1D member, double memberPositionRelative)
		{
			this.DesignMember = designMember;
			this.Member = member;
			this.MemberPositionRelative = memberPositionRelative;
		}

		public IDesignMember DesignMember { get; }

		public IMember1D Member { get; }

		/// <summary>Gets the position along the member, 0 at its beginning and 1 at its end.</summary>
		public double MemberPositionRelative { get; }
	}
}
