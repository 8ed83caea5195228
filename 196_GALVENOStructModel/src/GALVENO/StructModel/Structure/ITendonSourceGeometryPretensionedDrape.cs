using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A drape point of a pretensioned strand group: where along the beam the strands are lifted, and by how much.</summary>
	public interface ITendonSourceGeometryPretensionedDrape : IModelItem
	{
		/// <summary>Gets or sets the position of the drape point along the beam.</summary>
		double Position { get; set; }

		/// <summary>Gets or sets how <see cref="Position"/> is measured.</summary>
		DrapePositionDirection Direction { get; set; }

		/// <summary>Gets or sets whether <see cref="Position"/> is relative to the beam's length.</summary>
		bool Relative { get; set; }

		/// <summary>Gets or sets the offset of the strands at the drape point (y and z in the section's plane).</summary>
		System.Windows.Vector Offset { get; set; }
	}
}
