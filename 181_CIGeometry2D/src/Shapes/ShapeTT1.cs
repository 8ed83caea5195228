namespace CI.Geometry2D
{
	/// <summary>
	/// A double T whose walls are wider by overhang on both faces over their upper webHeight; the
	/// walls' feet span websWidth from outer face to outer face, and their upper parts stand
	/// webDistance apart.
	/// </summary>
	public class ShapeTT1 : ShapeTTBase
	{
		public ShapeTT1(bool build)
			: base(build)
		{
		}

		public ShapeTT1(double width, double height, double topFlangeWidth, double websWidth, double webHeight, double overhang, double webDistance)
			: base(width, height, topFlangeWidth, ((websWidth - webDistance) / 2) - overhang, webDistance, webHeight, overhang)
		{
		}
	}
}
