using CI.Geometry2D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A tendon's source geometry given in the beam's XY and XZ projections.</summary>
	public interface ITendonSourceGeometry2DProjection : ITendonSourceGeometry
	{
		/// <summary>Gets or sets the projection the tendon is laid out in first.</summary>
		Projection2D PrimaryGeometry { get; set; }
	}
}
