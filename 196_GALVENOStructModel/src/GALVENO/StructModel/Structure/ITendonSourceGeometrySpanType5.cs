namespace GALVENO.StructModel.Structure
{
	/// <summary>A span with a middle point between its start and its end.</summary>
	public interface ITendonSourceGeometrySpanType5 : ITendonSourceGeometrySpan
	{
		/// <summary>Gets or sets the middle point of the span.</summary>
		ITendonSourceGeometrySpanPointBase MidPoint { get; set; }
	}
}
