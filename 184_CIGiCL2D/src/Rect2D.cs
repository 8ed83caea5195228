using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A rectangle of the plane along the axes, from its left-top corner (the smaller x and y) to
	/// its right-bottom one. The empty rectangle holds no point and takes the first one it is extended by.
	/// </summary>
	public struct Rect2D
	{
		private bool isSet;

		public Rect2D(double left, double top, double width, double height)
		{
			Left = left;
			Top = top;
			Right = left + width;
			Bottom = top + height;
			isSet = true;
		}

		public Rect2D(Point a, Point b)
			: this(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Abs(b.X - a.X), System.Math.Abs(b.Y - a.Y))
		{
		}

		public Rect2D(Point location, Size size)
			: this(location.X, location.Y, size.Width, size.Height)
		{
		}

		public Rect2D(Rect rect)
			: this(rect.Left, rect.Top, rect.Width, rect.Height)
		{
			isSet = !rect.IsEmpty;
		}

		public static Rect2D Empty => default(Rect2D);

		public bool IsEmpty => !isSet;

		public double Left { get; private set; }

		public double Top { get; private set; }

		public double Right { get; private set; }

		public double Bottom { get; private set; }

		public double Width => Right - Left;

		public double Height => Bottom - Top;

		/// <summary>Gets the centre of the rectangle.</summary>
		public Point Center => new Point((Left + Right) * 0.5, (Top + Bottom) * 0.5);

		/// <summary>
		/// Grows the rectangle so that it holds the point.
		/// </summary>
		public void Extend(Point point)
		{
			if (!isSet)
			{
				this = new Rect2D(point, point);
				return;
			}

			Left = System.Math.Min(Left, point.X);
			Top = System.Math.Min(Top, point.Y);
			Right = System.Math.Max(Right, point.X);
			Bottom = System.Math.Max(Bottom, point.Y);
		}

		public static implicit operator Rect2D(Rect rect) => new Rect2D(rect);

		public static implicit operator Rect(Rect2D rect) => rect.IsEmpty ? Rect.Empty : new Rect(new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Bottom));
	}
}
