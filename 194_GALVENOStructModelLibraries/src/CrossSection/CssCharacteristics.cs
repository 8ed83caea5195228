using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The section properties of a set of regions (a cross-section's components): those about the
	/// origin from <see cref="Region2DCharacteristics"/>, the principal axes through the centroid,
	/// the elastic moduli over the farthest vertex and the plastic moduli about the axes that halve
	/// the area.
	/// </summary>
	public class CssCharacteristics : CI.Geometry2D.Characteristics.Characteristics, ICrossSectionCharacteristics
	{
		public CssCharacteristics(IEnumerable<IRegion2D> regions)
		{
			var list = regions.Where(r => r?.Outline != null).ToList();
			Add(new Region2DCharacteristics().Calculate(list));
			var discretizator = new PolyLine2DDiscretizator { Angle = 1.0 };
			var polygons = new List<KeyValuePair<IPolygon2D, double>>();
			foreach (IRegion2D region in list)
			{
				polygons.Add(new KeyValuePair<IPolygon2D, double>(Discretize(discretizator, region.Outline), 1.0));
				polygons.AddRange(region.Openings.Select(o => new KeyValuePair<IPolygon2D, double>(Discretize(discretizator, o), -1.0)));
				PaintingSurface += region.Outline.Length + region.Openings.Sum(o => o.Length);
			}

			// the second moments about the centroidal axes parallel to x and y
			double ix = Ix - A * Cgy * Cgy, iy = Iy - A * Cgx * Cgx, ixy = Ixy - A * Cgx * Cgy;
			double halfDiff = 0.5 * (ix - iy);
			double radius = Math.Sqrt(halfDiff * halfDiff + ixy * ixy);
			I1 = 0.5 * (ix + iy) + radius;
			I2 = 0.5 * (ix + iy) - radius;

			// v: the distance from the axis 1, u: the distance from the axis 2
			double cos = Math.Cos(Alpha), sin = Math.Sin(Alpha);
			Func<Point, double> v = p => -(p.X - Cgx) * sin + (p.Y - Cgy) * cos;
			Func<Point, double> u = p => (p.X - Cgx) * cos + (p.Y - Cgy) * sin;
			var points = polygons.SelectMany(p => p.Key).ToList();
			if (points.Count == 0 || A <= 0.0)
			{
				return;
			}

			double maxV = points.Max(p => Math.Abs(v(p)));
			double maxU = points.Max(p => Math.Abs(u(p)));
			Wel1 = maxV > 0.0 ? I1 / maxV : 0.0;
			Wel2 = maxU > 0.0 ? I2 / maxU : 0.0;
			Wpl1 = PlasticModulus(polygons, v, points.Min(v), points.Max(v));
			Wpl2 = PlasticModulus(polygons, u, points.Min(u), points.Max(u));
		}

		public double I1 { get; }

		public double I2 { get; }

		public double Wel1 { get; }

		public double Wel2 { get; }

		public double Wpl1 { get; }

		public double Wpl2 { get; }

		public double PaintingSurface { get; }

		private static IPolygon2D Discretize(PolyLine2DDiscretizator discretizator, IPolyLine2D polyline)
		{
			IPolygon2D polygon = null;
			discretizator.Discretize(polyline, ref polygon, null);
			return polygon;
		}

		/// <summary>
		/// The plastic modulus about the line d(p) = d0 that halves the area (found by bisection):
		/// the sum of the first moments of both parts about it.
		/// </summary>
		private double PlasticModulus(IList<KeyValuePair<IPolygon2D, double>> polygons, Func<Point, double> d, double low, double high)
		{
			double d0 = 0.5 * (low + high);
			for (int i = 0; i < 60; i++)
			{
				d0 = 0.5 * (low + high);
				if (Part(polygons, d, d0).Key > 0.5 * A)
				{
					low = d0;
				}
				else
				{
					high = d0;
				}
			}

			var above = Part(polygons, d, d0);
			// the whole section's first moment about the line, less the part above, is the part below
			double whole = polygons.Sum(p => p.Value * Moment(p.Key, d, d0));
			return Math.Abs(above.Value) + Math.Abs(whole - above.Value);
		}

		/// <summary>Area and first moment about the line d = d0 of the regions' part where d > d0.</summary>
		private static KeyValuePair<double, double> Part(IList<KeyValuePair<IPolygon2D, double>> polygons, Func<Point, double> d, double d0)
		{
			double area = 0.0, moment = 0.0;
			foreach (var polygon in polygons)
			{
				var clipped = Clip(polygon.Key, d, d0);
				area += polygon.Value * Math.Abs(SignedArea(clipped));
				moment += polygon.Value * Moment(clipped, d, d0);
			}

			return new KeyValuePair<double, double>(area, moment);
		}

		/// <summary>The first moment of a polygon's area about the line d = d0 (d is linear).</summary>
		private static double Moment(IList<Point> polygon, Func<Point, double> d, double d0)
		{
			double signed = SignedArea(polygon);
			if (signed == 0.0)
			{
				return 0.0;
			}

			double cx = 0.0, cy = 0.0;
			for (int i = 0; i < polygon.Count; i++)
			{
				Point a = polygon[i], b = polygon[(i + 1) % polygon.Count];
				double cross = a.X * b.Y - b.X * a.Y;
				cx += (a.X + b.X) * cross;
				cy += (a.Y + b.Y) * cross;
			}

			var centroid = new Point(cx / (6.0 * signed), cy / (6.0 * signed));
			return Math.Abs(signed) * (d(centroid) - d0);
		}

		/// <summary>The part of the polygon where d > d0 (Sutherland-Hodgman).</summary>
		private static IList<Point> Clip(IList<Point> polygon, Func<Point, double> d, double d0)
		{
			var result = new List<Point>();
			for (int i = 0; i < polygon.Count; i++)
			{
				Point a = polygon[i], b = polygon[(i + 1) % polygon.Count];
				double da = d(a) - d0, db = d(b) - d0;
				if (da > 0.0)
				{
					result.Add(a);
				}

				if ((da > 0.0) != (db > 0.0))
				{
					double t = da / (da - db);
					result.Add(new Point(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y)));
				}
			}

			return result;
		}

		private static double SignedArea(IList<Point> polygon)
		{
			double sum = 0.0;
			for (int i = 0; i < polygon.Count; i++)
			{
				Point a = polygon[i], b = polygon[(i + 1) % polygon.Count];
				sum += a.X * b.Y - b.X * a.Y;
			}

			return 0.5 * sum;
		}
	}
}
