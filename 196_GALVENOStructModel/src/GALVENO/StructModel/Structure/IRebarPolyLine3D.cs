using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A bar's axis: a start point and its segments, each ending in a point with its bend.
	/// </summary>
	public interface IRebarPolyLine3D
	{
		/// <summary>Gets the start point.</summary>
		IPoint3D StartPoint { get; }

		/// <summary>Gets the start point with its bend.</summary>
		IRebarPoint3D StartPointR { get; }

		/// <summary>Gets the number of segments.</summary>
		int NumberOfRebarSegment3DBase { get; }

		/// <summary>Gets the segment at the index.</summary>
		IRebarSegment3DBase GetRebarSegment3DBase(int index);

		/// <summary>Gets the axis as a plain polyline.</summary>
		IPolyLine3D GetIPolyLine3D();

		/// <summary>Gets the axis with the points that repeat shifted aside by the bar's diameter; offsideValue gains the shift used.</summary>
		IRebarPolyLine3D OffsideSamePoints(bool usePlanarHooks, double rebarDiameter, Vector3D offsideDirection, ref double offsideValue);
	}
}
