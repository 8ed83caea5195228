using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using ClipEndType = ClipperLib.EndType;
using ClipJoinType = ClipperLib.JoinType;

namespace CI.Geometry2D
{
	/// <summary>
	/// Grows (or, with a negative delta, shrinks) regions and polylines: a closed outline moves out
	/// by the delta and its openings in; an open polyline becomes the band around it. The work is
	/// done by the Clipper2 library.
	/// </summary>
	public class OffsetController
	{
		/// <summary>The largest angle (degrees) that one straight tile of an arc turns.</summary>
		private readonly double arcTileAngle;

		/// <summary>Decimal places the coordinates are rounded to, from the largest value kept.</summary>
		private readonly int precision;

		public OffsetController()
			: this(5.0, 1e8, false)
		{
		}

		/// <param name="epsilon">The largest angle (degrees) one straight tile of an arc turns.</param>
		/// <param name="maxVal">The scale the coordinates keep: 1e8 keeps eight decimal places.</param>
		/// <param name="simEpsMoreAccurit">Arcs are cut into tiles of half the angle.</param>
		public OffsetController(double epsilon, double maxVal, bool simEpsMoreAccurit)
		{
			this.arcTileAngle = simEpsMoreAccurit ? epsilon / 2.0 : epsilon;
			this.precision = System.Math.Max(0, System.Math.Min(8, (int)System.Math.Round(System.Math.Log10(maxVal))));
		}

		public static OffsetController Create()
		{
			return new OffsetController();
		}

		/// <summary>Nothing is kept between offsets; callers clear it before each one.</summary>
		public void Clear()
		{
		}

		/// <summary>
		/// The region grown by delta, offset as a closed polygon whatever end type is asked; the
		/// largest piece where it falls apart, null where it vanishes.
		/// </summary>
		public IRegion2D Build(IRegion2D region, double delta, ClipJoinType joinType, ClipEndType endType)
		{
			var paths = new PathsD(ClipperController.ToPaths(region, this.arcTileAngle));
			var clipper = new ClipperD(this.precision);
			clipper.AddSubject(Clipper.InflatePaths(paths, delta, Join(joinType), EndType.Polygon, 2.0, this.precision));
			var tree = new PolyTreeD();
			clipper.Execute(ClipType.Union, FillRule.NonZero, tree);
			IRegion2D best = null;
			double bestArea = 0.0;
			for (int i = 0; i < tree.Count; i++)
			{
				double area = System.Math.Abs(Clipper.Area(tree[i].Polygon));
				if (best == null || area > bestArea)
				{
					best = new Region2D(ClipperController.ToPolyLine(tree[i].Polygon));
					for (int j = 0; j < tree[i].Count; j++)
					{
						best.AddOpening(ClipperController.ToPolyLine(tree[i][j].Polygon));
					}

					bestArea = area;
				}
			}

			return best;
		}

		/// <param name="miterLimit">Below 1 Clipper's default of 2 is taken.</param>
		/// <param name="reverse">The polyline is offset to the other side.</param>
		/// <param name="arcTileAngle">The largest angle (degrees) that one straight tile of an arc turns.</param>
		public IEnumerable<IPolyLine2D> Build(IPolyLine2D polyline, double delta, ClipJoinType joinType, ClipEndType endType, double miterLimit, bool reverse, double arcTileAngle)
		{
			PathD path = ClipperController.ToPath(polyline, arcTileAngle);
			if (reverse)
			{
				path.Reverse();
			}

			PathsD result = Clipper.InflatePaths(new PathsD { path }, delta, Join(joinType), End(endType, polyline), miterLimit < 1.0 ? 2.0 : miterLimit, this.precision);
			return result.Select(ClipperController.ToPolyLine).ToList();
		}

		public IEnumerable<IPolyLine2D> BuildOffset(IPolyLine2D polyline, double delta, ClipJoinType joinType, ClipEndType endType)
		{
			return this.Build(polyline, delta, joinType, endType, 2.0, false, this.arcTileAngle);
		}

		public IRegion2D BuildOffset(IRegion2D region, double delta, ClipJoinType joinType)
		{
			return this.Build(region, delta, joinType, ClipEndType.etClosedPolygon);
		}

		private static JoinType Join(ClipJoinType joinType)
		{
			switch (joinType)
			{
				case ClipJoinType.jtRound:
					return JoinType.Round;
				case ClipJoinType.jtSquare:
					return JoinType.Square;
				default:
					return JoinType.Miter;
			}
		}

		/// <summary>A closed polyline is offset as a polygon whatever end type is asked.</summary>
		private static EndType End(ClipEndType endType, IPolyLine2D polyline)
		{
			if (polyline.IsClosed || endType == ClipEndType.etClosedPolygon)
			{
				return EndType.Polygon;
			}

			return endType == ClipEndType.etOpenRound ? EndType.Round : EndType.Butt;
		}
	}
}
