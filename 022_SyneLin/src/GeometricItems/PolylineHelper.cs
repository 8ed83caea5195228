using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SyneLin.GeometricItems
{
	/// <summary>
	/// Writes a region (or a polyline) as the plates' region text and reads it back. The text is an
	/// SVG-like path, as the CAD links write it for a plate: <c>M x y</c> starts a polyline (the
	/// first is the outline, each later one an opening), <c>L x y</c> is a straight segment,
	/// <c>A r r 0 large sweep x y</c> a circular arc (sweep 1: clockwise, with y up, as 151's and 138's
	/// plate writers set it), <c>Q cx cy x y</c> a parabola (its control point), <c>Z</c> closes the polyline.
	/// The value of an arc or a parabola segment is its rise: the distance of its middle from the
	/// chord, positive where it lies to the left of the chord's direction.
	/// </summary>
	public static class PolylineHelper
	{
		/// <summary>The region's text: the outline first, then its openings.</summary>
		public static string RegionToString(Region region)
		{
			if (region == null)
			{
				return string.Empty;
			}

			var parts = new List<string>();
			if (region.Outline != null && region.Outline.Segments.Count > 0)
			{
				parts.Add(PolylineToString(region.Outline));
			}

			if (region.PolylineList != null)
			{
				parts.AddRange(region.PolylineList.Where(p => p != null && p.Segments.Count > 0).Select(PolylineToString));
			}

			return string.Join(" ", parts);
		}

		/// <summary>The polyline's text: its start point, then one command a segment.</summary>
		public static string PolylineToString(Polyline polyline)
		{
			var sb = new StringBuilder();
			double lastX = 0.0, lastY = 0.0;
			foreach (Segment segment in polyline.Segments)
			{
				double x = segment.Coordinates[0], y = segment.Coordinates[1];
				if (sb.Length > 0)
				{
					sb.Append(' ');
				}

				switch (segment.Type)
				{
					case SegmentType.Point:
						sb.Append("M ").Append(Text(x)).Append(' ').Append(Text(y));
						break;
					case SegmentType.Straight:
						sb.Append("L ").Append(Text(x)).Append(' ').Append(Text(y));
						break;
					case SegmentType.Arc:
						AppendArc(sb, lastX, lastY, x, y, Rise(segment));
						break;
					case SegmentType.Parabola:
						double rise = Rise(segment);
						LeftNormal(lastX, lastY, x, y, out double nx, out double ny);
						// A quadratic curve's middle lies halfway between the chord's middle and its control point.
						sb.Append("Q ").Append(Text(((lastX + x) / 2) + (2 * rise * nx))).Append(' ').Append(Text(((lastY + y) / 2) + (2 * rise * ny)))
							.Append(' ').Append(Text(x)).Append(' ').Append(Text(y));
						break;
					default:
						throw new NotSupportedException("A segment of type " + segment.Type + " has no region text.");
				}

				lastX = x;
				lastY = y;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Reads a region's text: its first polyline becomes the outline, the others its openings.
		/// Throws <see cref="FormatException"/> where the text is not a path.
		/// </summary>
		public static Region RegionFromString(string text)
		{
			var region = new Region();
			if (string.IsNullOrWhiteSpace(text))
			{
				return region;
			}

			var polylines = new List<Polyline>();
			Polyline current = null;
			var tokens = Tokens(text);
			int i = 0;
			double lastX = 0.0, lastY = 0.0, startX = 0.0, startY = 0.0;
			while (i < tokens.Count)
			{
				string command = tokens[i++];
				if (command == "M")
				{
					current = new Polyline();
					polylines.Add(current);
					lastX = startX = Number(tokens, i++);
					lastY = startY = Number(tokens, i++);
					current.Segments.Add(new Segment { Type = SegmentType.Point, Coordinates = new List<double> { lastX, lastY } });
					continue;
				}

				if (current == null)
				{
					throw new FormatException("A region text must start with a point (M).");
				}

				double x, y;
				switch (command)
				{
					case "L":
						x = Number(tokens, i++);
						y = Number(tokens, i++);
						current.Segments.Add(new Segment { Type = SegmentType.Straight, Coordinates = new List<double> { x, y } });
						break;
					case "A":
						double radius = Number(tokens, i);
						bool large = Number(tokens, i + 3) != 0.0;
						bool counterclockwise = Number(tokens, i + 4) == 0.0;
						x = Number(tokens, i + 5);
						y = Number(tokens, i + 6);
						i += 7;
						current.Segments.Add(new Segment { Type = SegmentType.Arc, Coordinates = new List<double> { x, y, ArcRise(lastX, lastY, x, y, radius, large, counterclockwise) } });
						break;
					case "Q":
						double cx = Number(tokens, i), cy = Number(tokens, i + 1);
						x = Number(tokens, i + 2);
						y = Number(tokens, i + 3);
						i += 4;
						LeftNormal(lastX, lastY, x, y, out double nx, out double ny);
						double rise = ((((cx - ((lastX + x) / 2)) * nx) + ((cy - ((lastY + y) / 2)) * ny))) / 2;
						current.Segments.Add(new Segment { Type = SegmentType.Parabola, Coordinates = new List<double> { x, y, rise } });
						break;
					case "Z":
						if (Math.Abs(lastX - startX) > 1e-12 || Math.Abs(lastY - startY) > 1e-12)
						{
							current.Segments.Add(new Segment { Type = SegmentType.Straight, Coordinates = new List<double> { startX, startY } });
						}

						x = startX;
						y = startY;
						break;
					default:
						throw new FormatException("Unknown command '" + command + "' in a region text.");
				}

				lastX = x;
				lastY = y;
			}

			region.Outline = polylines[0];
			region.PolylineList = polylines.Skip(1).ToList();
			return region;
		}

		/// <summary>The rise of an arc of the radius from one point to the other, the way the flags choose it.</summary>
		internal static double ArcRise(double x0, double y0, double x1, double y1, double radius, bool large, bool counterclockwise)
		{
			double half = Math.Sqrt(((x1 - x0) * (x1 - x0)) + ((y1 - y0) * (y1 - y0))) / 2;
			double r = Math.Max(Math.Abs(radius), half);
			double toCentre = Math.Sqrt(Math.Max(0.0, (r * r) - (half * half)));
			double rise = large ? r + toCentre : r - toCentre;

			// An arc turning counterclockwise lies right of its chord, a clockwise one left, short or large.
			return counterclockwise ? -rise : rise;
		}

		/// <summary>The unit normal to the left of the direction from one point to the other.</summary>
		internal static void LeftNormal(double x0, double y0, double x1, double y1, out double nx, out double ny)
		{
			double length = Math.Sqrt(((x1 - x0) * (x1 - x0)) + ((y1 - y0) * (y1 - y0)));
			if (length == 0.0)
			{
				throw new ArgumentException("A segment that bulges needs two different end points.");
			}

			nx = -(y1 - y0) / length;
			ny = (x1 - x0) / length;
		}

		private static void AppendArc(StringBuilder sb, double x0, double y0, double x1, double y1, double rise)
		{
			double half = Math.Sqrt(((x1 - x0) * (x1 - x0)) + ((y1 - y0) * (y1 - y0))) / 2;
			double h = Math.Abs(rise);
			if (h == 0.0)
			{
				// An arc without rise is straight.
				sb.Append("L ").Append(Text(x1)).Append(' ').Append(Text(y1));
				return;
			}

			double radius = ((half * half) + (h * h)) / (2 * h);
			bool large = h > half;
			bool counterclockwise = rise < 0;
			sb.Append("A ").Append(Text(radius)).Append(' ').Append(Text(radius)).Append(" 0 ")
				.Append(large ? '1' : '0').Append(' ').Append(counterclockwise ? '0' : '1').Append(' ')
				.Append(Text(x1)).Append(' ').Append(Text(y1));
		}

		private static double Rise(Segment segment)
		{
			if (segment.Coordinates.Count < 3)
			{
				throw new ArgumentException("A " + segment.Type + " segment needs its rise after x and y.");
			}

			return segment.Coordinates[2];
		}

		private static string Text(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		private static double Number(IList<string> tokens, int index)
		{
			if (index >= tokens.Count || !double.TryParse(tokens[index], NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
			{
				throw new FormatException("A number is missing in a region text.");
			}

			return value;
		}

		/// <summary>Splits the text into commands and numbers (a command letter may touch its first number).</summary>
		private static List<string> Tokens(string text)
		{
			var tokens = new List<string>();
			var number = new StringBuilder();
			foreach (char c in text)
			{
				if (c == 'M' || c == 'L' || c == 'A' || c == 'Q' || c == 'Z')
				{
					Flush(tokens, number);
					tokens.Add(c.ToString());
				}
				else if (char.IsWhiteSpace(c) || c == ',')
				{
					Flush(tokens, number);
				}
				else
				{
					number.Append(c);
				}
			}

			Flush(tokens, number);
			return tokens;
		}

		private static void Flush(List<string> tokens, StringBuilder number)
		{
			if (number.Length > 0)
			{
				tokens.Add(number.ToString());
				number.Clear();
			}
		}
	}
}
