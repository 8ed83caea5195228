namespace GALVENO.StructModel.Structure
{
	/// <summary>A span point with a straight length of the tendon through it.</summary>
	public interface ITendonSourceGeometrySpanPoint : ITendonSourceGeometrySpanPointBase
	{
		/// <summary>Gets or sets the straight length of the tendon at the point.</summary>
		double StraightLength { get; set; }
	}
}
