using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The Z of <see cref="ShapeZ"/> mirrored: its top flange reaches out to the right and its
	/// bottom flange out to the left, with the same dimensions.
	/// </summary>
	public class ShapeS : Region2D
	{
		public ShapeS(bool build)
			: this(0.6, 0.3, 0.3, 0.1, 0.5, 0.5)
		{
		}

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

		public double Height { get; private set; }

		public double TopWidth { get; private set; }

		public double BottomWidth { get; private set; }

		public double WebThickness { get; private set; }

		public double UpperPart { get; private set; }

		public double LowerPart { get; private set; }

		public double H => Height;

		public double Bt => TopWidth;

		public double Bb => BottomWidth;

		public double Bw => WebThickness;

		/// <summary>Gets the top flange's thickness: the height less LowerPart.</summary>
		public double Tt => Height - LowerPart;

		/// <summary>Gets the bottom flange's thickness: the height less UpperPart.</summary>
		public double Tb => Height - UpperPart;

		/// <summary>Sets the dimensions (the flanges by their thicknesses) and rebuilds the outline.</summary>
		public void SetDimensions(double height, double topWidth, double bottomWidth, double webThickness, double topThickness, double bottomThickness)
		{
			double upperPart = height - bottomThickness, lowerPart = height - topThickness;
			Height = height;
			TopWidth = topWidth;
			BottomWidth = bottomWidth;
			WebThickness = webThickness;
			UpperPart = upperPart;
			LowerPart = lowerPart;
			Outline = ShapeOutline.Polygon(ShapeOutline.MirrorX(ShapeZ.Corners(height, topWidth, bottomWidth, webThickness, upperPart, lowerPart)), height);
		}
	}
}
