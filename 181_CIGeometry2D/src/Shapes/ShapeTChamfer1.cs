namespace CI.Geometry2D
{
	/// <summary>
	/// A T whose chamfers start on the wall's faces (no step).
	/// </summary>
	public class ShapeTChamfer1 : ShapeTChamferBase
	{
		public ShapeTChamfer1(bool build)
			: base(build)
		{
		}

		public ShapeTChamfer1(double width, double height, double topFlangeWidth, double wallWidth, double chamferHeight, double chamferWidth)
			: base(width, height, topFlangeWidth, wallWidth, chamferHeight, 0.0, chamferWidth)
		{
		}
	}
}
