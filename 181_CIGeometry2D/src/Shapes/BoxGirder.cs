using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The box girder of the box shapes: its bottom bw wide, the webs' outer faces sloping out to bw2
	/// at the cantilevers' root, the webs bw3 thick (across), h2 high; the cantilevers reach c beyond
	/// the webs, hf2 thick at the root and c2 at the tip; the top slab htf thick at the webs and htf2
	/// at mid-span (its underside straight between), with inner corners chamfered o; the bottom slab
	/// hf thick.
	/// </summary>
	internal static class BoxGirder
	{
		public static IRegion2D Region(double bw, double bw2, double bw3, double h2, double c, double c2, double htf, double htf2, double hf, double hf2, double o, double height)
		{
			double yr = h2 - hf2, yt = h2 - htf, slope = (bw2 - bw) / 2 / yr;
			double Inner(double y) => (bw / 2) + (slope * y) - bw3;
			var outer = ShapeOutline.Symmetric(new Point(bw / 2, 0), new Point(bw2 / 2, yr), new Point((bw2 / 2) + c, h2 - c2), new Point((bw2 / 2) + c, h2));
			var inner = ShapeOutline.Symmetric(new Point(Inner(hf), hf), new Point(Inner(yt - o), yt - o), new Point(Inner(yt - o) - o, yt), new Point(0, h2 - htf2));
			return new Region2D(ShapeOutline.Polygon(outer, height), new[] { ShapeOutline.Polygon(inner, height) });
		}
	}
}
