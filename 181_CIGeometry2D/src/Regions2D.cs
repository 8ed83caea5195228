using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.DataModel;
using Clipper2Lib;

namespace CI.Geometry2D
{
	/// <summary>
	/// A plane shape of two regions, such as the two parts of a composite beam section; the
	/// shapes that derive from it build the two parts from their dimensions.
	/// </summary>
	public abstract class Regions2D : PersistentBase, IRegions2D
	{
		/// <summary>
		/// The largest angle (degrees) that one straight tile of an arc turns where an outline is offset.
		/// </summary>
		private const double ArcTileAngle = 5.0;

		private const int Precision = 8;

		public IRegion2D CrossSection_1stPart { get; protected set; }

		public IRegion2D CrossSection_2ndPart { get; protected set; }

		/// <summary>
		/// The region grown by the offset (shrunk where it is negative): the outline moves out by
		/// it and each opening in, with sharp corners; an opening that closes up is dropped. Null
		/// where the outline vanishes or falls apart into several pieces.
		/// </summary>
		public static IRegion2D CreateRegion(IRegion2D region, double offset)
		{
			List<IPolyLine2D> outline = Offset(region.Outline, offset);
			if (outline.Count != 1)
			{
				return null;
			}

			return new Region2D(outline[0], region.Openings.SelectMany(o => Offset(o, -offset)));
		}

		private static List<IPolyLine2D> Offset(IPolyLine2D polyline, double offset)
		{
			IPolygon2D points = null;
			new PolyLine2DDiscretizator { Angle = ArcTileAngle }.Discretize(polyline, ref points, null);
			if (points.Count < 3)
			{
				return new List<IPolyLine2D>();
			}

			// Clipper grows a lone polygon for a positive delta whatever its winding.
			var path = new PathD(points.Select(p => new PointD(p.X, p.Y)));
			PathsD result = Clipper.InflatePaths(new PathsD { path }, offset, JoinType.Miter, EndType.Polygon, 2.0, Precision);
			return result.Select(p =>
			{
				IPolyLine2D piece = new PolyLine2D(new Polygon2D(p.Select(q => new Point(q.x, q.y))));
				piece.Close();
				return piece;
			}).ToList();
		}
	}
}
