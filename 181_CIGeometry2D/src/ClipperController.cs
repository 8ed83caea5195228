using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Clipper2Lib;
using PolyType = ClipperLib.PolyType;

namespace CI.Geometry2D
{
	/// <summary>
	/// Boolean operations on plane regions and polylines: the subjects and clips are gathered with
	/// Add and kept until Clear; Union, Intersection and Difference give the resulting regions
	/// (outline and openings). Arcs are cut into straight tiles first. The work is done by the
	/// Clipper2 library.
	/// </summary>
	public class ClipperController
	{
		private readonly PathsD subjects = new PathsD();

		private readonly PathsD openSubjects = new PathsD();

		private readonly PathsD clips = new PathsD();

		/// <summary>The largest angle (degrees) that one straight tile of an arc turns.</summary>
		private readonly double arcTileAngle;

		/// <summary>Decimal places the coordinates are rounded to, from the largest value kept.</summary>
		private readonly int precision;

		public ClipperController()
			: this(5.0, 1e8, false)
		{
		}

		public ClipperController(double couplingRatio)
			: this(couplingRatio, 1e8, false)
		{
		}

		/// <param name="epsilon">The largest angle (degrees) one straight tile of an arc turns.</param>
		/// <param name="maxVal">The scale the coordinates keep: 1e8 keeps eight decimal places.</param>
		/// <param name="simEpsMoreAccurit">Arcs are cut into tiles of half the angle.</param>
		public ClipperController(double epsilon, double maxVal, bool simEpsMoreAccurit)
		{
			this.arcTileAngle = simEpsMoreAccurit ? epsilon / 2.0 : epsilon;
			this.precision = System.Math.Max(0, System.Math.Min(8, (int)System.Math.Round(System.Math.Log10(maxVal))));
		}

		public static ClipperController Create()
		{
			return new ClipperController();
		}

		public void Clear()
		{
			this.subjects.Clear();
			this.openSubjects.Clear();
			this.clips.Clear();
		}

		public void Add(IRegion2D region, PolyType polyType)
		{
			this.Target(polyType).AddRange(ToPaths(region, this.arcTileAngle));
		}

		public void Add(IEnumerable<IRegion2D> regions, PolyType polyType)
		{
			foreach (IRegion2D region in regions)
			{
				this.Add(region, polyType);
			}
		}

		/// <summary>A closed polyline adds its area; an open one is a line that the clips cut.</summary>
		public void Add(IPolyLine2D polyline, PolyType polyType)
		{
			PathD path = ToPath(polyline, this.arcTileAngle);
			if (polyline.IsClosed || polyType == PolyType.ptClip)
			{
				this.Target(polyType).Add(path);
			}
			else
			{
				this.openSubjects.Add(path);
			}
		}

		public void AddPolygons(IEnumerable<IRegion2D> regions, PolyType polyType) => this.Add(regions, polyType);

		public void AddPolyLine(IPolyLine2D polyline, PolyType polyType) => this.Add(polyline, polyType);

		public IEnumerable<IRegion2D> Union() => this.Execute(ClipType.Union);

		public IEnumerable<IRegion2D> Intersection() => this.Execute(ClipType.Intersection);

		public IEnumerable<IRegion2D> Difference() => this.Execute(ClipType.Difference);

		public IEnumerable<IRegion2D> GetUnion() => this.Union();

		public IEnumerable<IRegion2D> Intersect() => this.Intersection();

		/// <summary>The pieces of the open subject lines that lie inside the clips.</summary>
		public IEnumerable<IPolygon2D> IntersectionPolygons()
		{
			var clipper = new ClipperD(this.precision);
			clipper.AddOpenSubject(this.openSubjects);
			clipper.AddClip(this.clips);
			var closed = new PathsD();
			var open = new PathsD();
			clipper.Execute(ClipType.Intersection, FillRule.NonZero, closed, open);
			return open.Select(p => (IPolygon2D)new Polygon2D(p.Select(q => new Point(q.x, q.y)))).ToList();
		}

		private PathsD Target(PolyType polyType) => polyType == PolyType.ptClip ? this.clips : this.subjects;

		private IEnumerable<IRegion2D> Execute(ClipType clipType)
		{
			var clipper = new ClipperD(this.precision);
			clipper.AddSubject(this.subjects);
			clipper.AddClip(this.clips);
			var tree = new PolyTreeD();
			clipper.Execute(clipType, FillRule.NonZero, tree);
			var regions = new List<IRegion2D>();
			AddRegions(tree, regions);
			return regions;
		}

		/// <summary>Each outer path of the tree is a region whose children are its openings; islands inside openings are regions of their own.</summary>
		private static void AddRegions(PolyPathD parent, IList<IRegion2D> regions)
		{
			for (int i = 0; i < parent.Count; i++)
			{
				PolyPathD outer = parent[i];
				var region = new Region2D(ToPolyLine(outer.Polygon));
				for (int j = 0; j < outer.Count; j++)
				{
					PolyPathD hole = outer[j];
					region.AddOpening(ToPolyLine(hole.Polygon));
					AddRegions(hole, regions);
				}

				regions.Add(region);
			}
		}

		/// <summary>
		/// The outline counter-clockwise and the openings clockwise, whatever way they were drawn:
		/// under the non-zero rule an opening of the outline's winding would be filled.
		/// </summary>
		internal static IEnumerable<PathD> ToPaths(IRegion2D region, double arcTileAngle)
		{
			yield return Oriented(ToPath(region.Outline, arcTileAngle), true);
			foreach (IPolyLine2D opening in region.Openings)
			{
				yield return Oriented(ToPath(opening, arcTileAngle), false);
			}
		}

		private static PathD Oriented(PathD path, bool counterClockwise)
		{
			if (Clipper.IsPositive(path) != counterClockwise)
			{
				path.Reverse();
			}

			return path;
		}

		internal static PathD ToPath(IPolyLine2D polyline, double arcTileAngle)
		{
			IPolygon2D points = null;
			new PolyLine2DDiscretizator { Angle = arcTileAngle }.Discretize(polyline, ref points, null);
			return new PathD(points.Select(p => new PointD(p.X, p.Y)));
		}

		internal static IPolyLine2D ToPolyLine(PathD path)
		{
			IPolyLine2D polyline = new PolyLine2D(new Polygon2D(path.Select(q => new Point(q.x, q.y))));
			polyline.Close();
			return polyline;
		}
	}
}
