using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A Z: a web WebThickness thick, centred on x = 0, with its top flange reaching out to the
	/// left and its bottom flange out to the right, Height high in all, centred on the origin.
	/// TopWidth runs from the top flange's end to the web's far face, BottomWidth from the web's
	/// far face to the bottom flange's end; the web stands UpperPart above the bottom flange and
	/// reaches LowerPart below the top flange.
	/// </summary>
	public class ShapeZ : Region2D
	{
		public ShapeZ(bool build)
			: this(0.6, 0.3, 0.3, 0.1, 0.5, 0.5)
		{
		}

		public ShapeZ(double height, double topWidth, double bottomWidth, double webThickness, double upperPart, double lowerPart)
		{
			Height = height;
			TopWidth = topWidth;
			BottomWidth = bottomWidth;
			WebThickness = webThickness;
			UpperPart = upperPart;
			LowerPart = lowerPart;
			Outline = ShapeOutline.Polygon(Corners(height, topWidth, bottomWidth, webThickness, upperPart, lowerPart), height);
		}

		public double Height { get; private set; }

		public double TopWidth { get; private set; }

		public double BottomWidth { get; private set; }

		public double WebThickness { get; private set; }

		public double UpperPart { get; private set; }

		public double LowerPart { get; private set; }

		/// <summary>The corners counter-clockwise from the web's bottom left, y from 0 up.</summary>
		internal static IEnumerable<Point> Corners(double h, double topWidth, double bottomWidth, double webThickness, double upperPart, double lowerPart)
		{
			double w = webThickness / 2, left = w - topWidth, right = bottomWidth - w, yb = h - upperPart, yt = lowerPart;
			return new[] { new Point(-w, 0), new Point(right, 0), new Point(right, yb), new Point(w, yb), new Point(w, h), new Point(left, h), new Point(left, yt), new Point(-w, yt) };
		}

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
			Outline = ShapeOutline.Polygon(Corners(height, topWidth, bottomWidth, webThickness, upperPart, lowerPart), height);
		}
	}
}
