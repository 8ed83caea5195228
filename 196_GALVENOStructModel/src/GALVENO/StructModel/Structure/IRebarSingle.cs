using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A single longitudinal reinforcement bar, placed in the cross-section of a member.
	/// </summary>
	public interface IRebarSingle : IModelItem
	{
		/// <summary>Gets or sets the diameter of the bar.</summary>
		double Diameter { get; set; }

		/// <summary>Gets or sets the material of the bar.</summary>
		IMatReinforcement Material { get; set; }

		/// <summary>Gets or sets the position of the bar in the member's local axes.</summary>
		Vector3D Position { get; set; }

		/// <summary>Gets or sets the rotation of the bar about the member's axis.</summary>
		double Rotation { get; set; }

		/// <summary>Gets or sets the design member the bar belongs to.</summary>
		IDesignMember DesignMember { get; set; }

		/// <summary>Gets or sets the member the bar is placed on.</summary>
		IMember1D RebarAllocationElement { get; set; }

		/// <summary>Takes the name, diameter, material, shape and member of a general bar.</summary>
		void CopyFrom(IRebarGeneral source);
	}
}
