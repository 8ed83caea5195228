using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The centre line of one part of a cross-section.
	/// </summary>
	public interface ICssCenterLineSegment
	{
		/// <summary>The centre line's geometry, from its start point.</summary>
		IPolyLine2D Geometry { get; }
	}
}
