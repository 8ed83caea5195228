using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A prestressing tendon of the structure: strands of a prestressing steel, stressed in a
	/// load case.
	/// </summary>
	public interface ITendon : IModelItem
	{
		/// <summary>Gets or sets the prestressing steel of the strands.</summary>
		IMatPrestressSteel Material { get; set; }

		/// <summary>Gets or sets the number of strands of the tendon.</summary>
		int NumberOfStrand { get; set; }

		/// <summary>Gets the area of the tendon's strands.</summary>
		double Area { get; }

		/// <summary>Gets or sets the load case in which the tendon is stressed.</summary>
		ILoadCase LoadCase { get; set; }

		/// <summary>Gets or sets the geometry of the tendon.</summary>
		ITendonGeometry Geometry { get; set; }

		/// <summary>Gets or sets whether the tendon is locked against editing (1) or not (0).</summary>
		int Locked { get; set; }

		/// <summary>Gets the number that the calculation's results know the tendon by.</summary>
		int TendonUniqueId { get; }
	}
}
