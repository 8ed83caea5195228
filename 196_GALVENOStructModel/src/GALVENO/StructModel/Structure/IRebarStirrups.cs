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

		/// <summary>Gets the runs of the stirrups along the element.</summary>
		System.Collections.Generic.List<IRebarStirrupPattern> Patterns { get; }
	}
}
