namespace CI.Geometry2D
{
	/// <summary>
	/// A double T with straight walls, webDistance apart.
	/// </summary>
	public class ShapeTT : ShapeTTBase
	{
		public ShapeTT(bool build)
			: base(build)
		{
		}

		public ShapeTT(double width, double height, double topFlangeWidth, double wallWidth, double webDistance)
			: base(width, height, topFlangeWidth, wallWidth, webDistance, 0.0, 0.0)
		{
		}
	}
}
