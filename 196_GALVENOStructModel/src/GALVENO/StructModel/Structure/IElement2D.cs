using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 2D element of the structure (a part of a slab or a wall).
	/// </summary>
	public interface IElement2D : IModelItem
	{
		/// <summary>Gets or sets the element's region: its outline and openings.</summary>
		IRegion3D Geometry { get; set; }

		/// <summary>Gets or sets the element's material.</summary>
		IMaterial Material { get; set; }

		/// <summary>Gets or sets the element's thickness.</summary>
		double Thickness { get; set; }
	}
}
