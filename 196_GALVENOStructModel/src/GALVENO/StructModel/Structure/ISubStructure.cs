using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A part of the structure taken out to be designed on its own, as a connection is.
	/// </summary>
	public interface ISubStructure : IModelItem
	{
		/// <summary>The substructure's members, connection points and supports.</summary>
		ISubStructureGeometry Geometry { get; }

		/// <summary>The substructure's own and linked design members.</summary>
		ISubStructureDesignMembers DesignMembers { get; }

		/// <summary>The substructure's number, by which an unnamed one is shown ("ST_" and the number).</summary>
		int SubStructureNo { get; }

		/// <summary>Gets or sets whether the substructure's design has been set up.</summary>
		bool IsConfigured { get; set; }

		/// <summary>The loading of the substructure: its load cases.</summary>
		ISubStructureLoading Loading { get; }
	}
}
