using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An L: a wall Bw thick and H high with a foot at its bottom reaching Bw2 to the right of the wall, H2 thick; the corner between the
	/// foot and the wall is chamfered Bw3 across and Bla up.
	/// </summary>
	public class BeamShapeLDegen : Region2D
	{
		public BeamShapeLDegen()
		{
			SetDimensions(0.3, 1.0, 0.25, 0.3, 0.1, 0.1);
		}

		public double Bw { get; private set; }

		public double H { get; private set; }

		public double H2 { get; private set; }

		public double Bw2 { get; private set; }

		public double Bw3 { get; private set; }

		public double Bla { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double h, double h2, double bw2, double bw3, double bla)
		{
			Bw = bw;
			H = h;
			H2 = h2;
			Bw2 = bw2;
			Bw3 = bw3;
			Bla = bla;
			Outline = ShapeOutline.Polygon(new[] { new Point(-Bw / 2, 0), new Point((Bw / 2) + Bw2, 0), new Point((Bw / 2) + Bw2, H2), new Point((Bw / 2) + Bw3, H2), new Point(Bw / 2, H2 + Bla), new Point(Bw / 2, H), new Point(-Bw / 2, H) }, H);
		}
	}
}
