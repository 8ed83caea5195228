namespace CI.GiCL2D
{
	/// <summary>
	/// Where points lie to a polygon.
	/// </summary>
	public enum PositionPointToPolygon
	{
		/// <summary>All the points lie inside the polygon or on its border.</summary>
		PointIsInside,

		/// <summary>All the points lie outside the polygon.</summary>
		PointIsOutside,

		/// <summary>Some points lie inside the polygon and some outside.</summary>
		PointIsPartlyInside,
	}
}
