namespace GALVENO.StructModel.Structure
{
	/// <summary>A span point where the tendon turns on a radius, with straight pieces on either side.</summary>
	public interface ITendonSourceGeometrySpanPointRadius : ITendonSourceGeometrySpanPointBase
	{
		/// <summary>Gets or sets the least radius of the tendon at the point.</summary>
		double MinRadius { get; set; }

		/// <summary>Gets or sets the straight length on the left of the point.</summary>
		double StraightLengthLeft { get; set; }

		/// <summary>Gets or sets the straight length on the right of the point.</summary>
		double StraightLengthRight { get; set; }
	}
}
