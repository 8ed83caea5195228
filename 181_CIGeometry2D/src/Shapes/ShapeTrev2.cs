namespace CI.Geometry2D
{
	/// <summary>
	/// A reversed T whose flange slopes up to the wall: a 45 degree haunch slopeWidth wide along the flange on each side of the wall.
	/// </summary>
	public class ShapeTrev2 : ShapeTrevBase
	{
		public ShapeTrev2(bool build)
			: base(build)
		{
		}

		public ShapeTrev2(double width, double height, double topFlangeWidth, double wallWidth, double slopeWidth)
			: base(width, height, topFlangeWidth, wallWidth, slopeWidth, slopeWidth)
		{
		}
	}
}
