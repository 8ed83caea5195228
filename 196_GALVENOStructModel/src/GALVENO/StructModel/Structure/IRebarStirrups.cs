using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Stirrups of a member: transverse reinforcement bars repeated along it.
	/// </summary>
	public interface IRebarStirrups : IModelItem
	{
		/// <summary>Gets or sets the diameter of the bars.</summary>
		double Diameter { get; set; }

		/// <summary>Gets or sets the material of the bars.</summary>
		IMatReinforcement Material { get; set; }

		/// <summary>Gets or sets the member the stirrups are placed on.</summary>
		IMember1D RebarAllocationElement { get; set; }

		/// <summary>Gets or sets the element the stirrups are laid along.</summary>
		IRebarParentElementBase ParentElement { get; set; }

		/// <summary>Gets or sets the shape of one stirrup.</summary>
		IRebarShape Shape { get; set; }

		/// <summary>Gets or sets the stirrups' label; null where they have none.</summary>
		string Label { get; set; }

		/// <summary>Gets or sets the construction stage that places the stirrups; null where they are there from the start.</summary>
		IModelItem ConstructionStageOfCreation { get; set; }

		/// <summary>Gets or sets the construction stage that takes the stirrups away; null where they stay.</summary>
		IModelItem ConstructionStageOfRemoving { get; set; }

		/// <summary>Gets the positions of the stirrups' bars on a ramus of their shape.</summary>
		System.Collections.Generic.List<CI.Geometry3D.Vector3D> RebarStirrupsPositionsOnRamus { get; }

		/// <summary>Gets the runs of the stirrups along the element.</summary>
		System.Collections.Generic.List<IRebarStirrupPattern> Patterns { get; }
	}
}
