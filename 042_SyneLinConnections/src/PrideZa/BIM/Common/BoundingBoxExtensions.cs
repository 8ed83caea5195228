using System.Collections.Generic;
using CI.Geometry3D;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// The joint sorter's surroundings: boxes in a member's local system, grown by points and
	/// tested against points.
	/// </summary>
	internal static class BoundingBoxExtensions
	{
		/// <summary>
		/// The eight corners of the box.
		/// </summary>
		public static IList<Point3D> GetCorners(BoundingBox3D box)
		{
			return new List<Point3D>
			{
				new Point3D(box.MinX, box.MinY, box.MinZ),
				new Point3D(box.MaxX, box.MinY, box.MinZ),
				new Point3D(box.MaxX, box.MaxY, box.MinZ),
				new Point3D(box.MinX, box.MaxY, box.MinZ),
				new Point3D(box.MinX, box.MinY, box.MaxZ),
				new Point3D(box.MaxX, box.MinY, box.MaxZ),
				new Point3D(box.MaxX, box.MaxY, box.MaxZ),
				new Point3D(box.MinX, box.MaxY, box.MaxZ),
			};
		}

		/// <summary>
		/// Whether the point lies in the box widened by the tolerance on every side.
		/// </summary>
		public static bool Contains(this BoundingBox3D box, Point3D point, double tolerance)
		{
			return point.X >= box.MinX - tolerance && point.X <= box.MaxX + tolerance
				&& point.Y >= box.MinY - tolerance && point.Y <= box.MaxY + tolerance
				&& point.Z >= box.MinZ - tolerance && point.Z <= box.MaxZ + tolerance;
		}

		/// <summary>
		/// Grows the box so that it holds the point.
		/// </summary>
		public static void Add(this BoundingBox3D box, ref Point3D point)
		{
			box.Inflate(new CI.Geometry3D.Point3D(point.X, point.Y, point.Z));
		}
	}
}
