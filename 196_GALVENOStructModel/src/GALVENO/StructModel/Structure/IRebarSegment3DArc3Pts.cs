using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// An arc of a bar's axis through a point between its ends.
	/// </summary>
	public interface IRebarSegment3DArc3Pts : IRebarSegment3DBase
	{
		/// <summary>Gets the point the arc passes through.</summary>
		IRebarPoint3D PointR { get; }
	}
}
