namespace CI.Geometry2D
{
	/// <summary>
	/// A T whose flange slopes down to the wall: a 45 degree haunch slopeWidth wide along the flange on each side of the wall.
	/// </summary>
	public class ShapeT2 : ShapeTBase
	{
		public ShapeT2(bool build)
			: base(build)
		{
		}

		public ShapeT2(double width, double height, double topFlangeWidth, double wallWidth, double slopeWidth)
			: base(width, height, topFlangeWidth, wallWidth, slopeWidth, slopeWidth)
		{
		}
	}
}
