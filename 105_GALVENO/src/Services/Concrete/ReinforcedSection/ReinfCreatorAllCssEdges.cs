using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays longitudinal bars along every edge of the section's component (and, where asked, around
	/// its openings): their centres at the stirrups' cover plus half a bar from the faces, a bar at
	/// each corner and the bars between no farther apart than the greatest distance. Arcs are taken
	/// by their chords.
	/// </summary>
	public class ReinfCreatorAllCssEdges : ReinfCreatorSectBase
	{
		/// <summary>Gets or sets whether bars are laid around the component's openings too.</summary>
		public bool AddOnOpening { get; set; }

		public double LongReinfDiameter { get; set; } = 0.012;

		public new IMatReinforcement LongReinfMaterial
		{
			get { return base.LongReinfMaterial as IMatReinforcement; }
			set { base.LongReinfMaterial = value; }
		}

		/// <summary>Gets or sets the greatest distance of two neighbouring bars along an edge.</summary>
		public double MaxBarDistance { get; set; } = 0.2;

		/// <summary>Gets or sets the cover of the reinforcement (to the faces of the section).</summary>
		public double StirrupCover { get; set; } = 0.03;

		/// <summary>Gets the bent-up bars' defaults: their distance along the member, their angle and their first position.</summary>
		public double BentUpDistance { get; private set; }

		public double BentUpAngle { get; private set; }

		public double BentUpBegin { get; private set; }

		public void SetDefaultBentUpParameters(double distance, double angle, double begin)
		{
			this.BentUpDistance = distance;
			this.BentUpAngle = angle;
			this.BentUpBegin = begin;
		}

		/// <summary>
		/// The lines at the cover (plus <paramref name="offset"/>) inside the component's faces: its
		/// outline's, and its openings' where asked; by the component's index. Null without a section.
		/// </summary>
		public IDictionary<int, IList<IPolyLine2D>> GetOffsetPolylines(double offset, bool withOpenings)
		{
			ICssComponent component = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex);
			if (component?.Geometry?.Outline == null)
			{
				return null;
			}

			var lines = new List<IPolyLine2D>();
			foreach (List<Point> polygon in OffsetPolygons(component.Geometry, this.StirrupCover + offset, withOpenings))
			{
				lines.Add(new PolyLine2D(new Polygon2D(polygon.Concat(new[] { polygon[0] }))));
			}

			return new Dictionary<int, IList<IPolyLine2D>> { { this.ComponentIndex, lines } };
		}

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			ICssComponent component = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex);
			if (component?.Geometry?.Outline == null)
			{
				return found;
			}

			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
			}

			var observer = this.ReinfSection as IReinforcedSectionObserver;
			foreach (List<Point> polygon in OffsetPolygons(component.Geometry, this.StirrupCover + this.LongReinfDiameter / 2, this.AddOnOpening))
			{
				for (int i = 0; i < polygon.Count; i++)
				{
					Point begin = polygon[i];
					Point end = polygon[(i + 1) % polygon.Count];
					double length = (end - begin).Length;
					if (length < this.LongReinfDiameter)
					{
						continue;
					}

					// The edge's start corner and the bars up to its end, which is the next edge's start.
					int count = System.Math.Max(1, (int)System.Math.Ceiling(length / this.MaxBarDistance - 1e-9));
					Point last = begin + (end - begin) * ((count - 1) / (double)count);
					this.AddLayer(observer, count, begin, last);
				}
			}

			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}

		private void AddLayer(IReinforcedSectionObserver observer, int count, Point begin, Point end)
		{
			IBarTypePos position = count == 1 ? new BarTypePosSingleYZ(begin.X, begin.Y) : new BarTypePosLayerBetween2Points(begin, end);
			var layer = new ReinfBarsGroupUniform(position, this.LongReinfDiameter, this.LongReinfMaterial, observer, this.ReinfSection.LongReinf.Groups.Count + 1);
			for (int i = 0; i < count; i++)
			{
				layer.Bars.Add(new ReinfBarInGroup(this.LongReinfDiameter, this.LongReinfMaterial, observer));
			}

			layer.UpdateBarsPosition();
			this.ReinfSection.LongReinf.Groups.Add(layer);
		}

		/// <summary>The outline moved inwards by the distance, and the openings (where asked) moved outwards, into the concrete.</summary>
		private static IEnumerable<List<Point>> OffsetPolygons(IRegion2D region, double distance, bool withOpenings)
		{
			List<Point> outline = Offset(Vertices(region.Outline), distance, true);
			if (outline != null)
			{
				yield return outline;
			}

			if (withOpenings && region.Openings != null)
			{
				foreach (IPolyLine2D opening in region.Openings)
				{
					List<Point> around = Offset(Vertices(opening), distance, false);
					if (around != null)
					{
						yield return around;
					}
				}
			}
		}

		internal static List<Point> Vertices(IPolyLine2D line)
		{
			var points = new List<Point> { line.StartPoint };
			points.AddRange(line.Segments.Select(s => s.EndPoint));
			if (points.Count > 1 && (points[0] - points[points.Count - 1]).Length < 1e-9)
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}

		/// <summary>
		/// Each edge moved by the distance to the concrete's side, the new corners where neighbouring
		/// moved edges meet; null where the polygon has no area or an edge turns over (the cover doesn't fit).
		/// </summary>
		internal static List<Point> Offset(List<Point> points, double distance, bool inwards)
		{
			double area = SignedArea(points);
			if (points.Count < 3 || System.Math.Abs(area) < 1e-12)
			{
				return null;
			}

			// Left of a counter-clockwise outline is inside; the concrete lies outside an opening.
			double side = System.Math.Sign(area) * (inwards ? 1 : -1);
			int n = points.Count;
			var result = new List<Point>(n);
			for (int i = 0; i < n; i++)
			{
				Point prev = points[(i + n - 1) % n], here = points[i], next = points[(i + 1) % n];
				Vector d1 = here - prev, d2 = next - here;
				d1.Normalize();
				d2.Normalize();
				Vector n1 = new Vector(-d1.Y, d1.X) * side * distance, n2 = new Vector(-d2.Y, d2.X) * side * distance;
				Point a = prev + n1, b = here + n2;
				double cross = Vector.CrossProduct(d1, d2);
				if (System.Math.Abs(cross) < 1e-12)
				{
					result.Add(here + n2);
					continue;
				}

				double t = Vector.CrossProduct(b - a, d2) / cross;
				result.Add(a + d1 * t);
			}

			// Where the cover doesn't fit, moved edges turn against their own direction (a rectangle
			// turned over in both directions keeps its area's sign, so that alone doesn't tell).
			for (int i = 0; i < n; i++)
			{
				if ((result[(i + 1) % n] - result[i]) * (points[(i + 1) % n] - points[i]) <= 0)
				{
					return null;
				}
			}

			double offsetArea = SignedArea(result);
			return System.Math.Sign(offsetArea) == System.Math.Sign(area) && System.Math.Abs(offsetArea) > 1e-12 ? result : null;
		}

		private static double SignedArea(IList<Point> points)
		{
			double sum = 0;
			for (int i = 0; i < points.Count; i++)
			{
				Point p = points[i], q = points[(i + 1) % points.Count];
				sum += p.X * q.Y - q.X * p.Y;
			}

			return sum / 2;
		}
	}
}
