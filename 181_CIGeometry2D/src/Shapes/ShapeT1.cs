namespace CI.Geometry2D
{
	/// <summary>
	/// A T with a 45 degree haunch under the flange on each side of the wall, haunch high along the wall.
	/// </summary>
	public class ShapeT1 : ShapeTBase
	{
		public ShapeT1(bool build)
			: base(build)
		{
		}

		public ShapeT1(double width, double height, double topFlangeWidth, double wallWidth, double haunch)
			: base(width, height, topFlangeWidth, wallWidth, haunch, haunch)
		{
		}
	}
}
