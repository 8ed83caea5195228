namespace PrideZa.TeklaShared.Tools.Extensions
{
	using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
	using MediaVector3D = System.Windows.Media.Media3D.Vector3D;

	/// <summary>
	/// Tekla's points and vectors as WPF ones, in the same units (the model's millimetres).
	/// </summary>
	public static class TeklaGeometryExtensions
	{
		public static MediaPoint3D ToMediaPoint(this global::Tekla.Structures.Geometry3d.Point point)
		{
			return new MediaPoint3D(point.X, point.Y, point.Z);
		}

		public static MediaVector3D ToMediaVector(this global::Tekla.Structures.Geometry3d.Vector vector)
		{
			return new MediaVector3D(vector.X, vector.Y, vector.Z);
		}
	}
}
