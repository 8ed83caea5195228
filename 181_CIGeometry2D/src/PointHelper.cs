using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CI.Geometry2D
{
	/// <summary>
	/// Reads points typed or pasted as text (a file's coordinates, the editors' tables), and gives
	/// a WPF point as the geometry's point (<see cref="ToCI"/>).
	/// </summary>
	public static class PointHelper
	{
		private static readonly char[] Separators = { ' ', ';', '\t' };

		/// <summary>
		/// One point a line, its two coordinates separated by spaces, tabs or a semicolon; a decimal
		/// comma reads as a point. Each coordinate is in the unit that <paramref name="converter"/>
		/// shows and is turned back to the base unit by it. Blank lines are skipped; a line that does
		/// not hold two numbers is refused with a <see cref="FormatException"/>.
		/// </summary>
		public static Point[] Parse(string text, IValueConverter converter)
		{
			var points = new List<Point>();
			if (string.IsNullOrEmpty(text))
			{
				return points.ToArray();
			}

			string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string line in lines)
			{
				string[] cells = line.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
				if (cells.Length == 0)
				{
					continue;
				}

				if (cells.Length < 2 || !TryRead(cells[0], converter, out double x) || !TryRead(cells[1], converter, out double y))
				{
					throw new FormatException($"Not a point: '{line.Trim()}'");
				}

				points.Add(new Point(x, y));
			}

			return points.ToArray();
		}

		/// <summary>
		/// The point itself: the calculator turns its points into the geometry's WPF points this way,
		/// and a WPF point already is one.
		/// </summary>
		public static Point ToCI(this Point point) => point;

		private static bool TryRead(string cell, IValueConverter converter, out double value)
		{
			if (!double.TryParse(cell.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return false;
			}

			if (converter != null)
			{
				value = System.Convert.ToDouble(converter.ConvertBack(value, typeof(double), null, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			}

			return true;
		}
	}
}
