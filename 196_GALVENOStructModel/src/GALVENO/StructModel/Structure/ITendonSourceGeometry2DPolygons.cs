namespace GALVENO.StructModel.Structure
{
	/// <summary>A tendon's source geometry given as polygons in the beam's XY and XZ projections.</summary>
	public interface ITendonSourceGeometry2DPolygons : ITendonSourceGeometry2DProjection
	{
		/// <summary>Gets the polygon in the XY projection.</summary>
		ITendonSourceGeometryPolygon PolygonXY { get; }

		/// <summary>Gets the polygon in the XZ projection.</summary>
		ITendonSourceGeometryPolygon PolygonXZ { get; }
	}
}
