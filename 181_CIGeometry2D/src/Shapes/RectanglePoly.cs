using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A rectangular outline (an opening of a section) of the width and height, centred on the point
	/// (<see cref="OffsetY"/>, <see cref="OffsetZ"/>): counter-clockwise from the bottom left corner.
	/// The offsets are kept with the outline: whoever moves its points moves the offsets too.
	/// </summary>
	public class RectanglePoly : PolyLine2D
	{
		public RectanglePoly(double width, double height, double offsetY, double offsetZ)
			: base(Corners(width, height, offsetY, offsetZ))
		{
			Width = width;
			Height = height;
			OffsetY = offsetY;
			OffsetZ = offsetZ;
		}

		private RectanglePoly(RectanglePoly source)
			: base(source)
		{
			Width = source.Width;
			Height = source.Height;
			OffsetY = source.OffsetY;
			OffsetZ = source.OffsetZ;
		}

		public double Width { get; set; }

		public double Height { get; set; }

		public double OffsetY { get; set; }

		public double OffsetZ { get; set; }

		/// <summary>A copy of the outline that is a rectangle with the same dimensions and offsets.</summary>
		public override IPolyLine2D Clone()
		{
			return new RectanglePoly(this);
		}

		private static IPolygon2D Corners(double width, double height, double y, double z)
		{
			double w = width / 2.0, h = height / 2.0;
			return new Polygon2D(new[] { new Point(y - w, z - h), new Point(y + w, z - h), new Point(y + w, z + h), new Point(y - w, z + h), new Point(y - w, z - h) });
		}
	}
}
