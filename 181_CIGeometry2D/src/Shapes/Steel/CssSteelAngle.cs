using System.Windows;

namespace CI.Geometry2D.Shapes.Steel
{
	/// <summary>
	/// The region of a rolled steel angle: the heel at the origin, one leg of the width along x,
	/// the other of the height along y, both of the thickness; the root rounded by radius 1 and
	/// the toes by radius 2. Mirrored about the z (vertical) axis, the horizontal leg runs along -x.
	/// </summary>
	public class CssSteelAngle : Region2D
	{
		public CssSteelAngle(double width, double height, double thickness, double radius1, double radius2, bool mirrorZ)
		{
			Width = width;
			Height = height;
			Thickness = thickness;
			MirrorZ = mirrorZ;

			double b = width, h = height, t = thickness, r1 = radius1, r2 = radius2;
			var outline = new PolyLine2D { StartPoint = At(0, 0) };
			outline.Segments.Add(new LineSegment2D(At(b, 0)));
			AddRounded(outline, At(b, t - r2), At(b - r2, t), At(b - r2, t - r2), r2);
			AddRounded(outline, At(t + r1, t), At(t, t + r1), At(t + r1, t + r1), r1);
			AddRounded(outline, At(t, h - r2), At(t - r2, h), At(t - r2, h - r2), r2);
			outline.Segments.Add(new LineSegment2D(At(0, h)));
			outline.Close();
			Outline = outline;
		}

		public double Width { get; }

		public double Height { get; }

		public double Thickness { get; }

		public double FlangeThickness => Thickness;

		public bool MirrorZ { get; }

		private Point At(double x, double y) => new Point(MirrorZ ? -x : x, y);

		// A line to the start of the rounding, then the quarter arc round the centre to its end.
		private static void AddRounded(PolyLine2D outline, Point from, Point to, Point centre, double radius)
		{
			outline.Segments.Add(new LineSegment2D(from));
			if (radius > 0.0)
			{
				Vector middle = (from - centre) + (to - centre);
				middle.Normalize();
				outline.Segments.Add(new CircularArcSegment2D(to, centre + (middle * radius)));
			}
		}
	}
}
