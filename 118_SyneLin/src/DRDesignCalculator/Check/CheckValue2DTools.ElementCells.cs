/*
 * Splits a polygonal finite element into one small cell per node and returns each cell's centroid,
 * and tests whether a point lies inside a triangular, quadrilateral or polygonal element.
 * CalculateCellCentroids first builds the edge midpoints and, for each edge, the centroid of the
 * triangle formed with the element's centre point. It then builds one cell polygon per node from
 * these points and takes its centroid with the shoelace formula. PointInsideElement picks the node
 * map by element type and hands the vertex polygon to SectionTools.IsPointInPolygon.
 */
using AnalysisModel;
using CI.Geometry2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SectionTools = CI.Geometry2D.Tools.SectionTools;

namespace SyneLin.DRDesignCalculator.Check
{
	/// <summary>
	/// Poskytuje metody pro CheckValue2D, Element2DCheckDetail
	/// </summary>
	public static partial class CheckValue2DTools
	{
		/// <summary>
		/// Centroid from the shoelace formula: each edge adds its cross product to the signed area
		/// and, weighted by the edge's summed coordinates, to the moments. For the triangle
		/// (0,0),(2,0),(0,2) the cross products are 0, 4 and 0, so the area is 2 and both moments
		/// are 8, giving 8/12 ≈ 0.667 for X and Y.
		/// </summary>
		private static Point CalculatePolygonCentroid(IList<Point> points)
		{
			double area = 0; //pomocna promenna pro vypocet obsahu trojuhelniku
			double ty = 0, tz = 0;//pomocne promenne pro vypocet souradnic!
			double TrianglePartialTYTZ;//pomocna promenna pro upravu souradnic

			for (int i = 0, j = points.Count; i < j; i++)
			{
				Point a = points[i];
				Point b = i < j - 1 ? points[i + 1] : points[0];
				//kvuli vypoctu obsahu, aby nevysel vzdy pouze kladny obsah trojuhelniku,
				//jde hlavne o prehozene poradi zadavani, aby se obsah trojuhelniku vypocital jeste jednou jako zaporna hodnota, takze se tim vypocitana hodnota odecte!
				//spolu s obsahem se pocitaji nove souradnice z
				TrianglePartialTYTZ = a.X * b.Y - b.X * a.Y;
				tz += (a.X + b.X) * TrianglePartialTYTZ;
				ty += (a.Y + b.Y) * TrianglePartialTYTZ;
				area += TrianglePartialTYTZ;
			}

			// The area keeps its sign, so clockwise input still gives the right centroid. A
			// zero-area polygon makes 1/(6*area) infinite, so the coordinates come out NaN or
			// infinite; later methods test for NaN.
			area /= 2;
			tz = (1 / (6 * area)) * tz;
			ty = (1 / (6 * area)) * ty;
			// The X moment (tz) becomes the X coordinate and the Y moment (ty) the Y coordinate.
			return new Point(tz, ty);
		}

		/// <summary>
		/// Returns the midpoint of the edge from each node to the next node (the last node wraps to
		/// the first), keyed by the edge's start node. Returns null when the element's points or
		/// the coordinate map are null.
		/// </summary>
		private static IDictionary<int, Point> CalculateEdgeMidpoints(IFemElement2DPoly elem,
			IDictionary<int, Point> mapPoints)
		{
			if (elem.Points != null && mapPoints != null)
			{
				var CenterSectionArray = new Dictionary<int, Point>();
				for (int i = 0, j = elem.Points.Count; i < j; i++)
				{
					var a = mapPoints[elem.Points[i]];
					var b = i < j - 1 ? mapPoints[elem.Points[i + 1]] : mapPoints[elem.Points[0]];
					var cOrigin = new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2);
					CenterSectionArray[elem.Points[i]] = cOrigin;
				}
				return CenterSectionArray;
			}

			return null;
		}
		
		/// <summary>
		/// For each edge, from node i to the next node with wrap-around, takes the centroid of the
		/// triangle that edge forms with the element's CenterPoint looked up in mapCenters, keyed
		/// by node i. If the centre lies on an edge, that entry is NaN.
		/// </summary>
		private static IDictionary<int, Point>  CalculateNodeCentroids(IFemElement2DPoly elem, 
			IDictionary<int, Point> mapCenters, IDictionary<int, Point> mapPoints)
		{
			if (elem != null && mapCenters != null && mapPoints != null)
			{
				var count = elem.Points.Count;
				Point a;
				//cyklus prochazi jednotlive body vybrane sekce a tezistiove souradnice vsech trojuhelniku (trojuhelniky vznikaji jednoduse rozdelenim dane sekce: do obrazce je pripojeno tezisko a tezistove trojuhelniky) se pak spolecne ulozi do slovniku
				Point b;
				var cenOrigin = mapCenters[elem.CenterPoint];
				var cenNumbers = new Dictionary<int, Point>();
				for (int i = 0; i < count; i++)
				{
					a = mapPoints[elem.Points[i]];
					b = i < count - 1 ?
						mapPoints[elem.Points[i + 1]] : mapPoints[elem.Points[0]];
					var triangle = new List<Point>();
					triangle.Add(a);
					triangle.Add(b);
					triangle.Add(cenOrigin);
					var list = CalculatePolygonCentroid(triangle);
					cenNumbers[elem.Points[i]] = list;
				}
				return cenNumbers;
			}
			return null;
		}


		/// <summary>
		/// With onlyIntersection, returns the looked-up centres of all nodes in element order.
		/// Otherwise it builds the cell around the node after nodeId: the midpoint of edge i, the
		/// triangle centroids of edges i and i+1, the midpoint of edge i+1, and that next node
		/// itself.
		/// </summary>
		private static IList<Point> GetNodeCellPolygon(
			IFemElement2DPoly elem,
			int nodeId,
			IDictionary<int, Point> mapPoints,
			IDictionary<int, Point> centPoints,
			IDictionary<int, Point> mapCenters,
			bool onlyIntersection)
		{
			IList<Point> points;
			if (onlyIntersection)
			{
				points = new List<Point>();
				foreach (var point in elem.Points)
				{
					points.Add(mapCenters[point]);
				}
			}
			else
			{
				var idList = elem.Points;
				var count = idList.Count;
				var index = idList.IndexOf(nodeId);
				var origin = centPoints[nodeId];
				var centerOrigin = mapCenters[nodeId];
				Point k, x, y;
				// The last node wraps to the first, matching the edge order used by the midpoint
				// and centroid maps.
				if (index < count - 1)
				{
					k = mapPoints[idList[index + 1]];
					x = mapCenters[idList[index + 1]];
					y = centPoints[idList[index + 1]];
				}
				else
				{
					k = mapPoints[idList[0]];
					x = mapCenters[idList[0]];
					y = centPoints[idList[0]];
				}

				points = new List<Point>()
				{
					origin, centerOrigin, x, y, k
				};
				// Drops NaN vertices left by degenerate triangles, so the centroid is taken over
				// the remaining points.
				points = points.Where(p => !double.IsNaN(p.X) && !double.IsNaN(p.Y)).ToList();
			}

			return points;
		}

		private static
			IDictionary<Tuple<int, bool>, Point> CalculateCellCentroids(
				IFemElement2DPoly elem,
				IDictionary<int, Point> mapCenters,
				IDictionary<int, Point> mapPoints)
		{
			// Both maps must exist before the loop: the midpoints are passed as centPoints and the
			// triangle centroids as mapCenters of GetNodeCellPolygon.
			var centPoints = CalculateEdgeMidpoints(elem, mapPoints);
			var midPoints = CalculateNodeCentroids(elem, mapCenters, mapPoints);

			var centerMap = new Dictionary<Tuple<int, bool>, Point>();

			for (var i = 0; i < elem.Points.Count; i++)
			{
				var idNode = elem.Points[i];
				var center = CalculatePolygonCentroid(GetNodeCellPolygon(
					elem, idNode,
					mapPoints, centPoints, midPoints, false));
				var origin = midPoints[idNode];
				// If the node's triangle centroid is NaN, the cell centroid is not used and the
				// edge midpoint is stored instead.
				if (double.IsNaN(origin.X) && double.IsNaN(origin.Y))
				{
					// Every key here uses false as its second part.
					centerMap[Tuple.Create(idNode, false)] = centPoints[idNode];
				}
				else
				{
					centerMap[Tuple.Create(idNode, false)] = center;
				}
			}

			return centerMap;
		}

		/// <summary>
		/// Returns the cell centroids as a flat list in the dictionary's enumeration order, without
		/// their node keys.
		/// </summary>
		private static IList<Point> ListCellCentroids(
			IFemElement2DPoly elem,
			IDictionary<int, Point> mapCenters,
			IDictionary<int, Point> mapPoints)
		{
			var result = new List<Point>();
			foreach (var kv in CalculateCellCentroids(elem, mapCenters, mapPoints))
			{
				result.Add(kv.Value);
			}

			return result;
		}

		#region CheckValue2D

		/// <summary>
		/// Rozhoduje, jestli daný bod je v daném elementu
		/// </summary>
		/// <param name="elem">element, ve kterém je výpočet provdemen</param>
		/// <param name="point">Bod pro který je proveden výpočet</param>
		/// <param name="mapNodes"></param>
		/// <param name="mapPoints"></param>
		/// <returns></returns>
			public static bool PointInsideElement(IAnalysisElemBase elem, ref Point point,
			IDictionary<int, Point> mapNodes, IDictionary<int, Point> mapPoints, double tolerance = 1e-6)
		{
			// Triangle and quad elements take their vertices from mapNodes and polygon elements
			// from mapPoints; any other element type gives false.
			var elem2D = elem as IFemElement2D;
			if (elem2D != null)
			{
				return IsPointInElement2D(elem2D, ref point, mapNodes, tolerance);
			}

			var elem2DPoly = elem as IFemElement2DPoly;
			if (elem2DPoly != null)
			{
				return IsPointInElement2DPoly(elem2DPoly, ref point, mapPoints, tolerance);
			}

			return false;
		}

		private static bool IsPointInElement2D(IFemElement2D element, ref Point point,
			IDictionary<int, Point> mapNodes,
			double tolerance = 1e-6)
		{
			var pointO = mapNodes[element.Node1];
			var pointK = mapNodes[element.Node2];
			var pointL = mapNodes[element.Node3];
			IPolygon2D polygon2D = null;
			// Quad vertices go in the order Node1 to Node4, so the outline follows the element's
			// node numbering.
			if (element.IsQuad())
			{
				var pointM = mapNodes[element.Node4];

				var polygon = new List<Point>();
				polygon.Add(pointO);
				polygon.Add(pointK);
				polygon.Add(pointL);
				polygon.Add(pointM);

				polygon2D = new Polygon2D(polygon);
			}
			else
			{
				var triangle = new List<Point>();
				triangle.Add(pointO);
				triangle.Add(pointK);
				triangle.Add(pointL);

				polygon2D = new Polygon2D(triangle);
			}

			return SectionTools.IsPointInPolygon(polygon2D, ref point, tolerance);
		}

		private static bool IsPointInElement2DPoly(IFemElement2DPoly element, ref Point point,
			IDictionary<int, Point> mapPoints,
			double tolerance = 1e-6)
		{
			// The polygon is created with capacity for all vertices and then filled in the
			// element's point order.
			var polygon2D = new Polygon2D(element.Points.Count);
			// nehrat si prace na zkopirovani z lsitu do pole
			foreach (var v in element.Points)
			{
				polygon2D.Add(mapPoints[v]);
			}

			return SectionTools.IsPointInPolygon(polygon2D, ref point, tolerance);
		}
		#endregion
	}
}
