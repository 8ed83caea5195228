using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Services.Common;
using static GALVENO.StructModel.Structure.CheckMember;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A check member of design members of 1D members that are checked as one: the validator
	/// admits them, the first admitted leads, and the check zones lie along the leader.
	/// </summary>
	public interface ICompoundCheckMember1D : ICheckMember, IDesignGroup
	{
		/// <summary>Gets the leading member.</summary>
		IModelItem Member { get; }

		/// <summary>Gets the design members of the group.</summary>
		IEnumerable<CI.Common.CheckMember.IDesignMember> CheckMembers { get; }

		/// <summary>Gets the check zones along the leading member.</summary>
		IList<ICheckZone> CheckZones { get; }

		/// <summary>Gets the kind of the members that are checked as one (a beam, a rib, ...): its leading member's.</summary>
		Member1DType MemberType { get; }

		/// <summary>Adds the design member where the validator admits it.</summary>
		/// <returns>Whether the design member is in the group.</returns>
		bool AddDesignMember(CI.Common.CheckMember.IDesignMember designMember, IContainerStorage storage);

		/// <summary>Removes the member; the next one leads where the leader goes.</summary>
		void RemoveMember(IModelItem member);
	}
}
