namespace CI.Geometry2D.Methods
{
	/// <summary>
	/// Methods on closed 2D outlines.
	/// </summary>
	public static class Polygons2D
	{
		/// <summary>
		/// The region that the closed outline bounds, with no openings.
		/// </summary>
		public static IRegion2D ToRegion(this IPolyLine2D outline)
		{
			return new Region2D(outline);
		}
	}
}
