using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A rectangular coordinate system of the analysis model, given by three points: its origin, a point on its
	/// Z axis and a point in its XZ plane.
	/// </summary>
	public interface ICord2R
	{
		int ID { get; set; }

		IPoint3D PointX { get; set; }

		IPoint3D PointY { get; set; }

		IPoint3D PointZ { get; set; }
	}
}
