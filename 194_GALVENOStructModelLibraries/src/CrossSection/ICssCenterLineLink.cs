namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A link between the centre lines of two parts of a cross-section: where on each it lies.
	/// </summary>
	public interface ICssCenterLineLink
	{
		/// <summary>The first part's centre line.</summary>
		ICssCenterLineSegment Segment1 { get; }

		/// <summary>The relative position of the link on the first segment of Segment1's geometry.</summary>
		double Position1 { get; }

		/// <summary>The second part's centre line.</summary>
		ICssCenterLineSegment Segment2 { get; }

		/// <summary>The relative position of the link on the first segment of Segment2's geometry.</summary>
		double Position2 { get; }
	}
}
