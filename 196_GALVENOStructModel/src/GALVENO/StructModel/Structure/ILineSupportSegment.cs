using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A support along a segment of the structure.
	/// </summary>
	public interface ILineSupportSegment : ISupportGeneral
	{
		/// <summary>Gets the supported segment.</summary>
		ISegment3D Segment { get; }
	}
}
