using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A segment of a bar's axis, ending in a point with its bend.
	/// </summary>
	public interface IRebarSegment3DBase
	{
		/// <summary>Gets the end point.</summary>
		IPoint3D EndPoint { get; }

		/// <summary>Gets the end point with its bend.</summary>
		IRebarPoint3D EndPointR { get; }
	}
}
