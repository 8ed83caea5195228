using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A rectangular region given by its width and height, centred on the origin; its outline is
	/// the closed polyline of its four corners, rebuilt whenever the dimensions change.
	/// </summary>
	public class Rectangle2D : Region2D
	{
		/// <summary>Initializes an empty rectangle.</summary>
		public Rectangle2D()
		{
		}

		/// <summary>Initializes a rectangle of the default dimensions (0.3 x 0.5); with build the outline is made at once.</summary>
		public Rectangle2D(bool build)
			: this(0.3, 0.5, build)
		{
		}

		/// <summary>Initializes a rectangle of the given width and height with its outline.</summary>
		public Rectangle2D(double width, double height)
			: this(width, height, true)
		{
		}

		/// <summary>Initializes a rectangle of the given width and height; with build the outline is made at once.</summary>
		public Rectangle2D(double width, double height, bool build)
		{
			this.Width = width;
			this.Height = height;
			if (build)
			{
				this.UpdateGeometry();
			}
		}

		/// <summary>Gets the width (along the horizontal axis).</summary>
		public double Width { get; private set; }

		/// <summary>Gets the height (along the vertical axis).</summary>
		public double Height { get; private set; }

		/// <summary>Sets the width and height and rebuilds the outline.</summary>
		public void SetDimensions(double width, double height)
		{
			this.Width = width;
			this.Height = height;
			this.UpdateGeometry();
		}

		/// <summary>Rebuilds the outline from the dimensions: counter-clockwise from the bottom left corner.</summary>
		public virtual void UpdateGeometry()
		{
			double x = this.Width / 2.0, y = this.Height / 2.0;
			var outline = new PolyLine2D(new Polygon2D(new[] { new Point(-x, -y), new Point(x, -y), new Point(x, y), new Point(-x, y), new Point(-x, -y) }));
			this.Outline = outline;
		}
	}
}
