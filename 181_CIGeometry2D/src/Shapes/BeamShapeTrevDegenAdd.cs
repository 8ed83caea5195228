using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A beam H high: a base Bw wide and H3 high, a chamfer Hbfh high to Bc, then tapering to Bc2 at the top.
	/// </summary>
	public class BeamShapeTrevDegenAdd : Region2D
	{
		public BeamShapeTrevDegenAdd()
		{
			SetDimensions(0.5, 0.1, 1.0, 0.2, 0.3, 0.2);
		}

		public double Bw { get; private set; }

		public double Hbfh { get; private set; }

		public double H { get; private set; }

		public double H3 { get; private set; }

		public double Bc { get; private set; }

		public double Bc2 { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double hbfh, double h, double h3, double bc, double bc2)
		{
			Bw = bw;
			Hbfh = hbfh;
			H = h;
			H3 = h3;
			Bc = bc;
			Bc2 = bc2;
			Outline = ShapeOutline.Polygon(ShapeOutline.Symmetric(new Point(Bw / 2, 0), new Point(Bw / 2, H3), new Point(Bc / 2, H3 + Hbfh), new Point(Bc2 / 2, H)), H);
		}
	}
}
