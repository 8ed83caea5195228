using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A circular outline (an opening of a section) of the diameter, centred on the point
	/// (<see cref="OffsetY"/>, <see cref="OffsetZ"/>). The offsets are kept with the outline: whoever
	/// moves its points moves the offsets too.
	/// </summary>
	public class ShapeOPoly : PolyLine2D
	{
		public ShapeOPoly(double diameter, double offsetY, double offsetZ)
			: base(ShapeOutline.Circle(new Point(offsetY, offsetZ), diameter / 2.0))
		{
			Diameter = diameter;
			OffsetY = offsetY;
			OffsetZ = offsetZ;
		}

		private ShapeOPoly(ShapeOPoly source)
			: base(source)
		{
			Diameter = source.Diameter;
			OffsetY = source.OffsetY;
			OffsetZ = source.OffsetZ;
		}

		public double Diameter { get; set; }

		public double OffsetY { get; set; }

		public double OffsetZ { get; set; }

		/// <summary>A copy of the outline that is a circle with the same diameter and offsets.</summary>
		public override IPolyLine2D Clone()
		{
			return new ShapeOPoly(this);
		}
	}
}
