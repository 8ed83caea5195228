namespace GALVENO.StructModel.Structure
{
	/// <summary>Makes the items of tendons' geometry: their reference and source geometries, spans, points and drapes.</summary>
	public interface ITendonGeometryItemFactory
	{
		ITendonReferenceGeometry CreateReferenceGeometry();

		ITendonSourceGeometry CreateSourceGeometry2DSpans();

		ITendonSourceGeometry CreateSourceGeometry2DPolygons();

		ITendonSourceGeometry CreateSourceGeometryPretensionedGroupInLine();

		ITendonSourceGeometry CreateSourceGeometryPretensionedGroupOnEdge();

		ITendonSourceGeometrySpan CreateSourceGeometrySpan(SourceGeometrySpanType spanType);

		ITendonSourceGeometrySpanPointBase CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType pointType);

		ITendonSourceGeometryPolygonPoint CreateSourceGeometryPolygonPoint();

		ITendonSourceGeometryPretensionedDrape CreateTendonSourceGeometryPretensionedDrape();
	}
}
