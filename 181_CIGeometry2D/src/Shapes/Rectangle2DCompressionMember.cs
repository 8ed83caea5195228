namespace CI.Geometry2D
{
	/// <summary>
	/// The rectangle of a compression member (a column's section).
	/// </summary>
	public class Rectangle2DCompressionMember : Rectangle2D
	{
		public Rectangle2DCompressionMember(bool build)
			: base(build)
		{
		}

		public Rectangle2DCompressionMember(double width, double height, bool build)
			: base(width, height, build)
		{
		}
	}
}
