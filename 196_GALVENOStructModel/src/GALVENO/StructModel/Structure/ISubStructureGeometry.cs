using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The geometry of a substructure: its design members.
	/// </summary>
	public interface ISubStructureGeometry
	{
		/// <summary>Gets the design members of the substructure.</summary>
		IEnumerable<IDesignMemberInSubStructure> DesignMembers { get; }

		IEnumerable<IConnectionPoint> ConnectionPoints { get; }

		/// <summary>A copy of the geometry that shares its members and points with this one.</summary>
		ISubStructureGeometry ShallowCopy();
	}
}
