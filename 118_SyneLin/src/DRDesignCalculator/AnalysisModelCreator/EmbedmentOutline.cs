using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	/// <summary>
	/// The outline of the concrete that embeds a part of a bar: how far it reaches on each of the
	/// four sides of the bar's local Y and Z axes, over a width along the bar.
	/// </summary>
	public class EmbedmentOutline
	{
		/// <summary>
		/// The reach of the outline on one side of the bar.
		/// </summary>
		public class Direction
		{
			public eOutlineOrientation Orientation { get; }

			public double Value { get; set; }

			public Direction(eOutlineOrientation orientation, double value)
			{
				Orientation = orientation;
				Value = value;
			}
		}

		public IList<Direction> Directions { get; }

		public double Width { get; }

		/// <param name="leftTop">Reach in plus local Y.</param>
		/// <param name="leftBottom">Reach in minus local Y.</param>
		/// <param name="rightTop">Reach in plus local Z.</param>
		/// <param name="rightBottom">Reach in minus local Z.</param>
		/// <param name="width">Width of the outline along the bar.</param>
		public EmbedmentOutline(double leftTop, double leftBottom, double rightTop, double rightBottom, double width)
		{
			Directions = new List<Direction>
			{
				new Direction(eOutlineOrientation.YPlusLCS, leftTop),
				new Direction(eOutlineOrientation.YMinusLCS, leftBottom),
				new Direction(eOutlineOrientation.ZPlusLCS, rightTop),
				new Direction(eOutlineOrientation.ZMinusLCS, rightBottom),
			};
			Width = width;
		}
	}
}
