using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The design members of a substructure: its own ones and the ones linked to it from the rest of the structure.
	/// Enumerating it gives the own design members.
	/// </summary>
	public interface ISubStructureDesignMembers : IEnumerable<IDesignMemberInSubStructure>
	{
		/// <summary>Gets the substructure's own design members.</summary>
		IEnumerable<IDesignMemberInSubStructure> Members { get; }

		/// <summary>Gets the design members linked to the substructure.</summary>
		IEnumerable<IDesignMemberInSubStructure> LinkedMembers { get; }
	}
}
