using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A point of a tendon's source span: its height, and what the height is measured from.</summary>
	public interface ITendonSourceGeometrySpanPointBase : IModelItem
	{
		/// <summary>Gets or sets what the vertical distance is measured from.</summary>
		VerticalDistanceFrom VerticalDistance { get; set; }

		/// <summary>Gets or sets the vertical distance of the point.</summary>
		double VerticalDistanceValue { get; set; }
	}
}
