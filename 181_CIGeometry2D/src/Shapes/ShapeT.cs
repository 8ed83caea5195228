namespace CI.Geometry2D
{
	/// <summary>
	/// A plain T: flange and wall without haunches.
	/// </summary>
	public class ShapeT : ShapeTBase
	{
		public ShapeT(bool build)
			: base(build)
		{
		}

		public ShapeT(double width, double height, double topFlangeWidth, double wallWidth)
			: base(width, height, topFlangeWidth, wallWidth, 0.0, 0.0)
		{
		}
	}
}
