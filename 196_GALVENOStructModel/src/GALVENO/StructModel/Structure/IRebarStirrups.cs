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
	}
}
