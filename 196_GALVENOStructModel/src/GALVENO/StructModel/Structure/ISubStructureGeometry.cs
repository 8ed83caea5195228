using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The geometry of a substructure: its design members.
	/// </summary>
	public interface ISubStructureGeometry
	{
		/// <summary>Gets the design members of the substructure.</summary>
		IEnumerable<IDesignMemberInSubStructure> DesignMembers { get; }

		IList<IConnectionPoint> ConnectionPoints { get; }

		/// <summary>Gets the design members that the substructure designs.</summary>
		IList<IDesignMemberInSubStructure> RealMembers { get; }

		/// <summary>Gets the design members that meet the real ones at the connection points but are not designed.</summary>
		IList<IDesignMemberInSubStructure> TheoreticalMembers { get; }

		/// <summary>Gets the supports of the substructure.</summary>
		IList<IModelItem> Supports { get; }

		/// <summary>Adds a connection point to the substructure.</summary>
		void AddConnectionPoint(IConnectionPoint connectionPoint);

		/// <summary>A copy of the geometry that shares its members and points with this one.</summary>
		ISubStructureGeometry ShallowCopy();

		/// <summary>The design members, under the name the member store and module read them by.</summary>
		IEnumerable<IDesignMemberInSubStructure> Members { get; }
	}
}
