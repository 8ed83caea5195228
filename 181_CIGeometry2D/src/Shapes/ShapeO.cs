namespace CI.Geometry2D
{
	/// <summary>
	/// A circle of the diameter, centred on the origin.
	/// </summary>
	public class ShapeO : Region2D
	{
		public ShapeO(bool build)
			: this(0.3)
		{
		}

		public ShapeO(double diameter)
		{
			SetDimensions(diameter);
		}

		public double Diameter { get; private set; }

		public double Radius => Diameter / 2;

		/// <summary>Sets the diameter and rebuilds the outline.</summary>
		public void SetDimensions(double diameter)
		{
			Diameter = diameter;
			Outline = ShapeOutline.Circle(new System.Windows.Point(0, 0), Radius);
		}
	}
}
