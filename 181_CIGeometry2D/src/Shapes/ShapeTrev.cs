namespace CI.Geometry2D
{
	/// <summary>
	/// A plain reversed T: flange at the bottom, no haunches.
	/// </summary>
	public class ShapeTrev : ShapeTrevBase
	{
		public ShapeTrev(bool build)
			: base(build)
		{
		}

		public ShapeTrev(double width, double height, double topFlangeWidth, double wallWidth)
			: base(width, height, topFlangeWidth, wallWidth, 0.0, 0.0)
		{
		}
	}
}
