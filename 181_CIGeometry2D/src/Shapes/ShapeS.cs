using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The Z of <see cref="ShapeZ"/> mirrored: its top flange reaches out to the right and its
	/// bottom flange out to the left, with the same dimensions.
	/// </summary>
	public class ShapeS : Region2D
	{
		public ShapeS(double height, double topWidth, double bottomWidth, double webThickness, double upperPart, double lowerPart)
		{
			Height = height;
			TopWidth = topWidth;
			BottomWidth = bottomWidth;
			WebThickness = webThickness;
			UpperPart = upperPart;
			LowerPart = lowerPart;
			Outline = ShapeOutline.Polygon(ShapeOutline.MirrorX(ShapeZ.Corners(height, topWidth, bottomWidth, webThickness, upperPart, lowerPart)), height);
		}

		public double Height { get; }

		public double TopWidth { get; }

		public double BottomWidth { get; }

		public double WebThickness { get; }

		public double UpperPart { get; }

		public double LowerPart { get; }
	}
}
