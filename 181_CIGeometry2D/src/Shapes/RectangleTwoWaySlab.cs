namespace CI.Geometry2D
{
	/// <summary>
	/// The rectangle of a slab reinforced in two directions.
	/// </summary>
	public class RectangleTwoWaySlab : Rectangle2D
	{
		public RectangleTwoWaySlab(double width, double height, bool build)
			: base(width, height, build)
		{
		}
	}
}
