using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A span of a tendon's source geometry in one projection. It runs under the beam's top line
	/// and over its bottom line, from its start point to its end point; each point's height is
	/// measured below the top line (Top), above the bottom line (Bottom) or from the beam's
	/// reference axis (the others). Without a middle point the tendon runs straight; with one it
	/// runs in a parabola down (or up) to the middle point's horizontal stretch, along it, and in a
	/// parabola up to the end, level at the stretch as a draped tendon is. A start or end point
	/// with a straight length holds the tendon level over that length.
	/// </summary>
	[Serializable]
	public class TendonSourceGeometrySpan : ElementBase, ITendonSourceGeometrySpanType2, ITendonSourceGeometrySpanType3, ITendonSourceGeometrySpanType4, ITendonSourceGeometrySpanType5
	{
		public TendonSourceGeometrySpan(SourceGeometrySpanType spanType)
		{
			this.SpanType = spanType;
		}

		/// <inheritdoc/>
		public SourceGeometrySpanType SpanType { get; }

		/// <inheritdoc/>
		public Projection2D Projection { get; set; }

		/// <inheritdoc/>
		public ITendonSourceGeometrySpanPointBase StartPoint { get; set; }

		/// <inheritdoc/>
		public ITendonSourceGeometrySpanPointBase EndPoint { get; set; }

		/// <inheritdoc/>
		public ITendonSourceGeometrySpanPointBase MidPoint { get; set; }

		/// <inheritdoc/>
		public IList<ITendonSourceGeometrySpanPointBase> Points => new[] { this.StartPoint, this.MidPoint, this.EndPoint }.Where(p => p != null).ToList();

		/// <summary>Gets where the span's points lie: its start, the start of its middle point's stretch, and its end.</summary>
		public IList<IdaComPoint2D> RealPoints
		{
			get
			{
				var points = new List<IdaComPoint2D>();
				if (this.IsValid)
				{
					double begin = this.Begin, end = this.End;
					points.Add(new IdaComPoint2D(begin, this.Height(this.StartPoint, begin)));
					if (this.MidPoint != null)
					{
						double x = this.MidBegin();
						points.Add(new IdaComPoint2D(x, this.Height(this.MidPoint, x)));
					}

					points.Add(new IdaComPoint2D(end, this.Height(this.EndPoint, end)));
				}

				return points;
			}
		}

		/// <inheritdoc/>
		public IPolyLine2D TopLine { get; set; }

		/// <inheritdoc/>
		public IPolyLine2D BottomLine { get; set; }

		/// <summary>Gets the tendon's curve along the span (null where the span gives none).</summary>
		public IPolyLine2D Curve
		{
			get
			{
				if (!this.IsValid)
				{
					return null;
				}

				double begin = this.Begin, end = this.End;
				double yStart = this.Height(this.StartPoint, begin), yEnd = this.Height(this.EndPoint, end);
				double straightStart = Math.Max(0.0, (this.StartPoint as ITendonSourceGeometrySpanPoint)?.StraightLength ?? 0.0);
				double straightEnd = Math.Max(0.0, (this.EndPoint as ITendonSourceGeometrySpanPoint)?.StraightLength ?? 0.0);
				var curve = new PolyLine2D { StartPoint = new System.Windows.Point(begin, yStart) };
				double from = Math.Min(begin + straightStart, end), to = Math.Max(end - straightEnd, from);
				Line(curve, from, yStart);
				if (this.MidPoint != null)
				{
					double midBegin = Math.Min(Math.Max(this.MidBegin(), from), to);
					double midEnd = Math.Min(midBegin + ((this.MidPoint as TendonSourceGeometrySpanPointHorizontalLength)?.GetLength(end - begin) ?? 0.0), to);
					double yMid = this.Height(this.MidPoint, midBegin);
					Parabola(curve, new System.Windows.Point(midBegin, yMid), true);
					Line(curve, midEnd, yMid);
					Parabola(curve, new System.Windows.Point(to, yEnd), false);
				}
				else
				{
					Line(curve, to, yEnd);
				}

				Line(curve, end, yEnd);
				return curve;
			}
		}

		/// <inheritdoc/>
		public ITendonReferenceGeometry ReferenceGeometry { get; set; }

		/// <summary>Gets a value indicating whether the span has its two points and a length along the beam.</summary>
		public bool IsValid => this.StartPoint != null && this.EndPoint != null && (this.TopLine ?? this.BottomLine) != null && this.End > this.Begin;

		private double Begin => (this.TopLine ?? this.BottomLine)?.StartPoint.X ?? 0.0;

		private double End
		{
			get
			{
				IPolyLine2D line = this.TopLine ?? this.BottomLine;
				return line == null || line.Segments.Count == 0 ? this.Begin : line.Segments.Last().EndPoint.X;
			}
		}

		/// <summary>Cuts a length off the span's beginning or end: the curve cut off and the curve left; false where the span is not longer.</summary>
		public bool Trim(double length, bool atBegin, out IPolyLine2D trimCurve, out IPolyLine2D extendCurve)
		{
			trimCurve = null;
			extendCurve = null;
			IPolyLine2D curve = this.Curve;
			double begin = this.Begin, end = this.End;
			if (curve == null || length <= 0.0 || length >= end - begin)
			{
				return false;
			}

			double cut = atBegin ? begin + length : end - length;
			IPolyLine2D before = Part(curve, double.MinValue, cut), after = Part(curve, cut, double.MaxValue);
			trimCurve = atBegin ? before : after;
			extendCurve = atBegin ? after : before;
			this.Extend(-length, atBegin);
			return true;
		}

		/// <summary>Lengthens the span at its beginning or end by the horizontal length of the curve cut off its neighbour (Trim's first piece, as the span editor hands it on).</summary>
		public void Extend(IPolyLine2D extendCurve, IPolyLine2D trimCurve, bool atBegin)
		{
			IPolyLine2D added = extendCurve;
			if (added != null && added.Segments.Count > 0)
			{
				this.Extend(Math.Abs(added.Segments.Last().EndPoint.X - added.StartPoint.X), atBegin);
			}
		}

		/// <summary>Moves the span's beginning back (or its end on) by the length along the beam's lines; a negative length shortens it.</summary>
		public void Extend(double length, bool atBegin)
		{
			foreach (IPolyLine2D line in new[] { this.TopLine, this.BottomLine }.Where(l => l != null).Distinct())
			{
				if (atBegin)
				{
					line.StartPoint = new System.Windows.Point(line.StartPoint.X - length, line.StartPoint.Y);
				}
				else if (line.Segments.Count > 0)
				{
					ISegment2D last = line.Segments.Last();
					last.EndPoint = new System.Windows.Point(last.EndPoint.X + length, last.EndPoint.Y);
				}
			}
		}

		/// <summary>Gets the height of a point of the span at a place along it.</summary>
		public double Height(ITendonSourceGeometrySpanPointBase point, double x)
		{
			switch (point.VerticalDistance)
			{
				case VerticalDistanceFrom.Top:
				case VerticalDistanceFrom.FromTop:
				case VerticalDistanceFrom.TopOrMax:
				case VerticalDistanceFrom.FromMemberTop:
					return YAt(this.TopLine, x) - point.VerticalDistanceValue;
				case VerticalDistanceFrom.Bottom:
				case VerticalDistanceFrom.FromBottom:
				case VerticalDistanceFrom.BottomOrMin:
					return YAt(this.BottomLine, x) + point.VerticalDistanceValue;
				default:
					return point.VerticalDistanceValue;
			}
		}

		private double MidBegin()
		{
			double begin = this.Begin, length = this.End - begin;
			if (this.MidPoint is TendonSourceGeometrySpanPointHorizontalLength horizontal)
			{
				return begin + horizontal.GetBegin(length);
			}

			return begin + (length / 2.0);
		}

		private static void Line(IPolyLine2D curve, double x, double y)
		{
			System.Windows.Point last = curve.Segments.Count == 0 ? curve.StartPoint : curve.Segments.Last().EndPoint;
			if (x > last.X + 1e-9)
			{
				curve.Segments.Add(new LineSegment2D(new System.Windows.Point(x, y)));
			}
		}

		// A parabola of a vertical axis from the curve's last point to the given one, level at the
		// given point (a vertex at its end) or level where it starts (a vertex at its start): it
		// passes half-way along at a quarter of the rise from its vertex.
		private static void Parabola(IPolyLine2D curve, System.Windows.Point to, bool vertexAtEnd)
		{
			System.Windows.Point from = curve.Segments.Count == 0 ? curve.StartPoint : curve.Segments.Last().EndPoint;
			if (to.X <= from.X + 1e-9)
			{
				return;
			}

			System.Windows.Point vertex = vertexAtEnd ? to : from, other = vertexAtEnd ? from : to;
			var half = new System.Windows.Point((from.X + to.X) / 2.0, vertex.Y + ((other.Y - vertex.Y) / 4.0));
			curve.Segments.Add(new ParabolicArcSegment2D(to, half));
		}

		private static double YAt(IPolyLine2D line, double x)
		{
			if (line == null)
			{
				return 0.0;
			}

			System.Windows.Point start = line.StartPoint;
			foreach (ISegment2D segment in line.Segments)
			{
				System.Windows.Point end = segment.EndPoint;
				if (x <= end.X || segment == line.Segments.Last())
				{
					return end.X == start.X ? end.Y : start.Y + ((end.Y - start.Y) * (x - start.X) / (end.X - start.X));
				}

				start = end;
			}

			return start.Y;
		}

		// The piece of a curve between two places along it, the arcs taken as chords of 5 degrees at most.
		private static IPolyLine2D Part(IPolyLine2D curve, double from, double to)
		{
			IPolygon2D points = new Polygon2D();
			new PolyLine2DDiscretizator { Angle = 5.0 }.Discretize(curve, ref points);
			var list = points.ToList();
			var part = new PolyLine2D();
			bool started = false;
			for (int i = 0; i < list.Count; i++)
			{
				System.Windows.Point p = list[i];
				System.Windows.Point previous = i > 0 ? list[i - 1] : p;
				foreach (double x in new[] { from, to })
				{
					if (i > 0 && previous.X < x && x < p.X)
					{
						var cut = new System.Windows.Point(x, previous.Y + ((p.Y - previous.Y) * (x - previous.X) / (p.X - previous.X)));
						Add(part, cut, ref started);
					}
				}

				if (p.X >= from && p.X <= to)
				{
					Add(part, p, ref started);
				}
			}

			return part;
		}

		private static void Add(PolyLine2D part, System.Windows.Point point, ref bool started)
		{
			if (!started)
			{
				part.StartPoint = point;
				started = true;
			}
			else
			{
				part.Segments.Add(new LineSegment2D(point));
			}
		}
	}
}
