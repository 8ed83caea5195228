namespace CI.Geometry2D
{
	/// <summary>
	/// A T whose chamfers start lowerOffset out from the wall's faces, on a step.
	/// </summary>
	public class ShapeTChamfer2 : ShapeTChamferBase
	{
		public ShapeTChamfer2(bool build)
			: base(build)
		{
		}

		public ShapeTChamfer2(double width, double height, double topFlangeWidth, double wallWidth, double chamferHeight, double lowerOffset, double chamferWidth)
			: base(width, height, topFlangeWidth, wallWidth, chamferHeight, lowerOffset, chamferWidth)
		{
		}
	}
}
