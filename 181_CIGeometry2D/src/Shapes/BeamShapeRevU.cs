using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A U upside down: B wide and H high, its left wall Tl and right wall Tr thick, the closed side Tb thick on top.
	/// </summary>
	public class BeamShapeRevU : Region2D
	{
		public BeamShapeRevU(bool build)
		{
			SetDimensions(0.6, 0.8, 0.15, 0.15, 0.15);
		}

		public double H { get; private set; }

		public double B { get; private set; }

		public double Tl { get; private set; }

		public double Tr { get; private set; }

		public double Tb { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double h, double b, double tl, double tr, double tb)
		{
			H = h;
			B = b;
			Tl = tl;
			Tr = tr;
			Tb = tb;
			Outline = ShapeOutline.Polygon(new[] { new Point(-B / 2, 0), new Point((-B / 2) + Tl, 0), new Point((-B / 2) + Tl, H - Tb), new Point((B / 2) - Tr, H - Tb), new Point((B / 2) - Tr, 0), new Point(B / 2, 0), new Point(B / 2, H), new Point(-B / 2, H) }, H);
		}
	}
}
