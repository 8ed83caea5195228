using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The geometry of one bar laid along its member.
	/// </summary>
	public interface IRebarSingleGeometry
	{
		/// <summary>Gets the bar's axis.</summary>
		IPolyLine3D PolyLine3D { get; }

		/// <summary>Gets the bar's axis as one segment.</summary>
		ISegment3D GetLine();
	}
}
