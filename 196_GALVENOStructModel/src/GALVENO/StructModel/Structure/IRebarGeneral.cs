using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A bar as the open model gives it, before it is told a single bar or a stirrup.
	/// </summary>
	public interface IRebarGeneral : IModelItem
	{
		/// <summary>Gets or sets what the bar turns into.</summary>
		RebarGeneralType Type { get; set; }

		/// <summary>Gets or sets the diameter of the bar.</summary>
		double Diameter { get; set; }

		/// <summary>Gets or sets the material of the bar.</summary>
		IMatReinforcement Material { get; set; }

		/// <summary>Gets or sets the direction of the bar.</summary>
		Vector3D Direction { get; set; }

		/// <summary>Gets or sets the element the bar is laid along.</summary>
		IRebarParentElementBase ParentElement { get; set; }

		/// <summary>Gets or sets the shape of the bar.</summary>
		IRebarShape Shape { get; set; }
	}
}
