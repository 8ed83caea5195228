using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Services.Common;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A design group: the members (or design members) that are checked together, as a check
	/// member holds them.
	/// </summary>
	public interface IDesignGroup : IModelItem
	{
		/// <summary>Gets the validator that admits the members.</summary>
		IValidator Validator { get; }

		/// <summary>Gets the members of the group, the leader first.</summary>
		IEnumerable<IModelItem> GroupMembers { get; }

		/// <summary>Gets the number of members of the group.</summary>
		int MemberCount { get; }

		/// <summary>Adds the member where the validator admits it.</summary>
		/// <returns>Whether the member is in the group.</returns>
		bool AddMember(IModelItem member, IContainerStorage storage);
	}
}
