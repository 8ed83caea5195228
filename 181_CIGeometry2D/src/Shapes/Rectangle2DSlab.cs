namespace CI.Geometry2D
{
	/// <summary>
	/// The rectangle of a slab's strip.
	/// </summary>
	public class Rectangle2DSlab : Rectangle2D
	{
		public Rectangle2DSlab(double width, double height, bool build)
			: base(width, height, build)
		{
		}
	}
}
