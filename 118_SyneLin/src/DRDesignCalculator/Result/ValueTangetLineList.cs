using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The line through the points of a segment's values, taken in their list order.
	/// </summary>
	public static class ValueTangetLineList
	{
		/// <summary>
		/// Returns the unit tangent of the leg of the line that holds the position pos and sets
		/// point to the point of the line at pos. The values' positions run along the line; pos
		/// before the first or after the last takes the first or the last leg.
		/// </summary>
		public static Vector GetTangetAndPoint(IList<SegmentPointValue> values, ref Point point, double pos)
		{
			if (values == null || values.Count == 0)
			{
				return new Vector();
			}

			if (values.Count == 1)
			{
				point = values[0].Point;
				return new Vector();
			}

			int leg = values.Count - 2;
			for (int i = 0; i < values.Count - 1; i++)
			{
				if (pos <= values[i + 1].Pos)
				{
					leg = i;
					break;
				}
			}

			SegmentPointValue start = values[leg];
			SegmentPointValue end = values[leg + 1];
			Vector direction = end.Point - start.Point;
			double length = end.Pos - start.Pos;
			double ratio = length == 0.0 ? 0.0 : (pos - start.Pos) / length;
			point = start.Point + direction * ratio;
			if (direction.Length > 0.0)
			{
				direction.Normalize();
			}

			return direction;
		}
	}
}
