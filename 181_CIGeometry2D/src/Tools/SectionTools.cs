using System.Windows;

namespace CI.Geometry2D.Tools
{
	/// <summary>
	/// Tools for the points and polygons of a section.
	/// </summary>
	public static class SectionTools
	{
		/// <summary>
		/// True where the point lies inside the polygon or on its border within the tolerance.
		/// </summary>
		public static bool IsPointInPolygon(IPolygon2D polygon, ref Point point, double tolerance)
		{
			return new PointInsideRegion2D(polygon).IsInside(ref point, tolerance);
		}
	}
}
