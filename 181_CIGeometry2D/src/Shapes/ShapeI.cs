namespace CI.Geometry2D
{
	/// <summary>
	/// An I without haunches.
	/// </summary>
	public class ShapeI : ShapeIBase
	{
		public ShapeI(bool build)
			: base(build)
		{
		}

		public ShapeI(double topFlangeWidth, double bottomFlangeWidth, double height, double topFlangeThickness, double bottomFlangeThickness, double webThickness)
			: base(topFlangeWidth, bottomFlangeWidth, height, topFlangeThickness, bottomFlangeThickness, webThickness, 0.0, 0.0)
		{
		}
	}
}
