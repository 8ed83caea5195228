namespace CI.GiCL2D
{
	/// <summary>
	/// Where points lie to a polygon, as PointInsideInPolygon.TestInside gives it: its callers read
	/// it by these names and as the number 1 for inside.
	/// </summary>
	public static class PositionPointToPolygon
	{
		/// <summary>All the points lie inside the polygon or on its border.</summary>
		public const int PointIsInside = 1;

		/// <summary>Some points lie inside the polygon and some outside.</summary>
		public const int PointIsPartlyInside = 0;

		/// <summary>All the points lie outside the polygon.</summary>
		public const int PointIsOutside = -1;
	}
}
