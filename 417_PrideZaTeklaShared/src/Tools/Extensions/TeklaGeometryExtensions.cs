using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;
using TeklaPoint = Tekla.Structures.Geometry3d.Point;
using TeklaVector = Tekla.Structures.Geometry3d.Vector;

namespace PrideZa.TeklaShared.Tools.Extensions
{
	/// <summary>
	/// Tekla's points and vectors as the WPF points and vectors that the link computes with (the same
	/// numbers, in the model's millimetres).
	/// </summary>
	public static class TeklaGeometryExtensions
	{
		public static MediaPoint3D ToMediaPoint(this TeklaPoint point) => new MediaPoint3D(point.X, point.Y, point.Z);

		public static MediaVector3D ToMediaVector(this TeklaVector vector) => new MediaVector3D(vector.X, vector.Y, vector.Z);
	}
}
