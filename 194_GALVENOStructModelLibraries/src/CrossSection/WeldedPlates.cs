using System.Windows;
using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The plates of the welded sections: a rectangle (centred on x = 0, or between two x) between two heights, its
	/// outline starting at the top left corner and running right, down, left and up again.
	/// </summary>
	internal static class WeldedPlates
	{
		public static IRegion2D Plate(double width, double bottom, double top)
		{
			return Plate(-0.5 * width, 0.5 * width, bottom, top);
		}

		/// <summary>A rectangle between two x and two heights, drawn the same way.</summary>
		public static IRegion2D Plate(double left, double right, double bottom, double top)
		{
			var polygon = new Polygon2D();
			polygon.AddRange(new[] { new Point(left, top), new Point(right, top), new Point(right, bottom), new Point(left, bottom), new Point(left, top) });
			return new Region2D(new PolyLine2D(polygon));
		}
	}
}
