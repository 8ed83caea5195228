namespace CI.Geometry2D
{
	/// <summary>
	/// A reversed T with a 45 degree haunch over the flange on each side of the wall, haunch high along the wall.
	/// </summary>
	public class ShapeTrev1 : ShapeTrevBase
	{
		public ShapeTrev1(bool build)
			: base(build)
		{
		}

		public ShapeTrev1(double width, double height, double topFlangeWidth, double wallWidth, double haunch)
			: base(width, height, topFlangeWidth, wallWidth, haunch, haunch)
		{
		}
	}
}
