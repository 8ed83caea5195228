namespace CI.Geometry2D
{
	/// <summary>
	/// Continues a polygon's points into a polyline of straight segments (an outline, a stirrup, a
	/// joint), as the shape editors and the section presenter draw and store it.
	/// </summary>
	public static class Polygon2DContinuator
	{
		/// <summary>
		/// The polyline through the polygon's points in their order, open as given (callers close it
		/// where they need an outline). A polygon of fewer than two points gives a polyline with no
		/// segments, and false.
		/// </summary>
		public static bool CreatePolyLine2D(IPolygon2D polygon, out IPolyLine2D polyline)
		{
			polyline = polygon != null ? new PolyLine2D(polygon) : null;
			return polygon != null && polygon.Count > 1;
		}
	}
}
