namespace CI.Geometry2D
{
	/// <summary>
	/// A region's outline as the polygon of its vertices, as the callers read it.
	/// </summary>
	public static class RegionContours
	{
		extension(IRegion2D region)
		{
			/// <summary>
			/// The outline's vertices in their order (arcs in steps of 5 degrees at most), ending
			/// on the first; null where the region has no outline.
			/// </summary>
			public IPolygon2D RegionOuterContour
			{
				get
				{
					if (region.Outline == null)
					{
						return null;
					}

					IPolygon2D polygon = null;
					new PolyLine2DDiscretizator().Discretize(region.Outline, ref polygon, null);
					return polygon;
				}
			}
		}
	}
}
