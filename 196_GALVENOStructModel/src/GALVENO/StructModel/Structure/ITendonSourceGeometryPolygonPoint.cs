namespace GALVENO.StructModel.Structure
{
	/// <summary>A point of a tendon's source polygon: its horizontal position and its height.</summary>
	public interface ITendonSourceGeometryPolygonPoint
	{
		/// <summary>Gets or sets what the vertical distance is measured from.</summary>
		VerticalDistanceFrom VerticalDistance { get; set; }

		/// <summary>Gets or sets the vertical distance of the point.</summary>
		double VerticalDistanceValue { get; set; }

		/// <summary>Gets or sets the horizontal position of the point along the beam.</summary>
		double HorizontalDistanceValue { get; set; }
	}
}
