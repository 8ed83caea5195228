using CI.GiCL2D;

namespace CI.Geometry2D
{
	/// <summary>
	/// Turns the geometry of a region or a polyline into the path that a 2D scene draws: line
	/// segments stay lines and arcs stay arcs.
	/// </summary>
	public static class ConvertorGeometry2DToPath2D
	{
		/// <summary>
		/// The path of the region's outline and its openings, one polyline each; with closed, a
		/// border that is not closed gets its closing segment.
		/// </summary>
		public static Path2D Convert(IRegion2D region, bool closed = false)
		{
			return new Path2D(region, closed);
		}

		/// <summary>
		/// The path of the polyline; with closed, a polyline that is not closed gets its closing segment.
		/// </summary>
		public static Path2D Convert(IPolyLine2D polyline, bool closed = false)
		{
			var path = new Path2D();
			path.AddPolyline(Path2D.FromPolyLine(polyline, closed));
			return path;
		}
	}
}
