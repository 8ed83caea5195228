/*
 * Writes the protocol chapter for a tendon's geometry each time the chapter's DataContext changes
 * to an ITendon. It handles four kinds of source geometry: spans, polygons, a pretensioned group
 * on an edge and a pretensioned group in line. For the chosen kind it adds heading text and then
 * tables built by the table helper classes, skipping any table whose Table() returns null. The
 * Fill* helpers turn geometry into row objects: deduplicated point lists, span summaries, segment
 * curvature with kink rows, group positions and drapes. The constructor flag decides whether
 * curvature is computed and tabulated.
 */
using CI.Common.UnitConverters;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.ReinforcedSection.Component;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Presenters.Doc.Wpf.Panels;
using GALVENO.UI.Services.Prestress.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.Windows.Media;
using System.Windows.Documents;
using PrideZa.Translation;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
	public class ProtocolTendonGeometryChapter : HtmlProtocolChapter
	{
		/// <summary>
		/// Fixed at construction. When false, no curvature lists are computed and no curvature
		/// tables are added.
		/// </summary>
		bool addCurvatureTable;

		public ProtocolTendonGeometryChapter(bool addCurvatureTable)
		{
			this.addCurvatureTable = addCurvatureTable;

			// Chapter content is produced only in response to DataContext changes, through
			// SetItemsSource.
			DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		/// <summary>
		/// Merges the two tendon dictionaries before any table is created, because every table
		/// helper receives this.Resources. Each call merges them again.
		/// </summary>
		void SetItemsSource()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml") });
			Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/Items/Tendons/DictionaryDocTendon.xaml") });
			// A DataContext that is not an ITendon adds nothing.
			if (DataContext is ITendon)
			{
				var curTendon = DataContext as ITendon;

				// Curvature for each plane is computed once, before choosing the geometry kind.
				// Only the spans and polygon branches use it.
				var segCurXY = addCurvatureTable ? FillSegmentCurvature(curTendon.Geometry.SourceGeometry.CurveXY) : null;
				var segCurXZ = addCurvatureTable ? FillSegmentCurvature(curTendon.Geometry.SourceGeometry.CurveXZ) : null;

				//----spans
				if (curTendon.Geometry.SourceGeometry is ITendonSourceGeometry2DSpans)
				{
					// For each plane the order is: heading, span summary table, point table, then
					// the optional curvature table.
					AddText(Properties.Resources.Plane + " XY");
					var spansXY = FillSpansData((curTendon.Geometry.SourceGeometry as ITendonSourceGeometry2DSpans).SpansXY);
					var tabSpanClass = new HtmlTableProtocolTendonSpans(this.Resources, spansXY);
					var tableCl = tabSpanClass.Table();
					if (tableCl != null)
						AddTable(tableCl);

					var pointsXY = FillPointsList((curTendon.Geometry.SourceGeometry as ITendonSourceGeometry2DSpans).SpansXY);
					var tabRealPointsClass = new HtmlTableTendonRealPoints(Resources, pointsXY);
					var tableRealPoints = tabRealPointsClass.Table();
					if (tableRealPoints != null)
						AddTable(tableRealPoints);

					// A curve made only of straight segments still yields Straight rows, so the
					// list is empty only when the curve has no segments.
					if (addCurvatureTable && segCurXY != null && segCurXY.Count > 0)
					{
						var tabSegCurvatureClass = new HtmlTableTendonSegmentCurvature(Resources, segCurXY);
						var tableSegCurvature = tabSegCurvatureClass.Table();
						if (tableSegCurvature != null)
							AddTable(tableSegCurvature);
					}

					//----XZ
					AddText(Properties.Resources.Plane + " XZ");
					// The spansXY variable is reused here for the XZ spans.
					spansXY = FillSpansData((curTendon.Geometry.SourceGeometry as ITendonSourceGeometry2DSpans).SpansXZ);
					tabSpanClass = new HtmlTableProtocolTendonSpans(this.Resources, spansXY);
					tableCl = tabSpanClass.Table();
					if (tableCl != null)
						AddTable(tableCl);

					var pointsXZ = FillPointsList((curTendon.Geometry.SourceGeometry as ITendonSourceGeometry2DSpans).SpansXZ);
					tabRealPointsClass = new HtmlTableTendonRealPoints(Resources, pointsXZ);
					tableRealPoints = tabRealPointsClass.Table();
					if (tableRealPoints != null)
						AddTable(tableRealPoints);


					if (addCurvatureTable && segCurXZ != null && segCurXZ.Count > 0)
					{
						var tabSegCurvatureClass = new HtmlTableTendonSegmentCurvature(Resources, segCurXZ);
						var tableSegCurvature = tabSegCurvatureClass.Table();
						if (tableSegCurvature != null)
							AddTable(tableSegCurvature);
					}
				}
				//---polygon
				else if (curTendon.Geometry.SourceGeometry is ITendonSourceGeometry2DPolygons)
				{
					// The Direction value on the view model separates the XY table ("y") from the
					// XZ table ("z"). The point list is null when the polygon has no real points.
					var srcGeom = curTendon.Geometry.SourceGeometry as ITendonSourceGeometry2DPolygons;
					if (srcGeom != null)
					{
						AddText(Properties.Resources.Plane + " XY");
						var lstPoints = FillPointsList(srcGeom.PolygonXY);

						TendonPolygonPointsVM tendonPointsVM = new TendonPolygonPointsVM() { Direction = "y" };
						var tabRealPointsClassXY = new HtmlTableTendonPolygonPoints(Resources, tendonPointsVM, lstPoints);
						var tableRealPointsXY = tabRealPointsClassXY.Table();
						if (tableRealPointsXY != null)
							AddTable(tableRealPointsXY);

						if (addCurvatureTable && segCurXY != null && segCurXY.Count > 0)
						{
							var tabSegCurvatureClass = new HtmlTableTendonSegmentCurvature(this.Resources, segCurXY);
							var tableSegCurvature = tabSegCurvatureClass.Table();
							if (tableSegCurvature != null)
								AddTable(tableSegCurvature);
						}

						AddText(Properties.Resources.Plane + " XZ");
						lstPoints = FillPointsList(srcGeom.PolygonXZ);

						tendonPointsVM = new TendonPolygonPointsVM() { Direction = "z" };
						var tabRealPointsClassXZ = new HtmlTableTendonPolygonPoints(Resources, tendonPointsVM, lstPoints);
						var tableRealPointsXZ = tabRealPointsClassXZ.Table();
						if (tableRealPointsXZ != null)
							AddTable(tableRealPointsXZ);
						if (addCurvatureTable && segCurXZ != null && segCurXZ.Count > 0)
						{
							var tabSegCurvatureClass = new HtmlTableTendonSegmentCurvature(this.Resources, segCurXZ);
							var tableSegCurvature = tabSegCurvatureClass.Table();
							if (tableSegCurvature != null)
								AddTable(tableSegCurvature);
						}
					}
				}
				//---PretensionedGroupOnEdge
				else if (curTendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupOnEdge)
				{
					var srcGeom = curTendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupOnEdge;

					// A single-row list. Both indices are shown one-based, so InxCssComponent 0
					// and InxCompEdge 1 give CompEdge "1 / 2".
					List<PretensionedGroupGeomDataOnEdge> lstGeom = new List<PretensionedGroupGeomDataOnEdge>()
					{
						new PretensionedGroupGeomDataOnEdge()
						{
						 InxCssComponent = srcGeom.InxCssComponent + 1,
						 InxCompEdge = srcGeom.InxCompEdge + 1,
						 CompEdge = string.Format("{0} / {1}", srcGeom.InxCssComponent + 1, srcGeom.InxCompEdge + 1),
						 NumberOfTendonInGroup = srcGeom.NumberOfTendonInGroup,
						 EdgeCover = srcGeom.EdgeCover,
						 LeftEdgeCover = srcGeom.LeftEdgeCover,
						 RightEdgeCover = srcGeom.RightEdgeCover,
						 EndBarPosition = GetTextEndsBarPosition(srcGeom.EndBarPosition)
						}
					};

					// Tables follow in this order: the geometry row, the group positions, then the
					// drapes table with a Drapes caption, added only when at least one drape
					// exists.
					var lstPoints = FillPointsPretensionedGroup(srcGeom);
					var tabRealPointsClassPG = new HtmlTendonPretensionedGeomOnEdgeListGeom(Resources, lstGeom);
					var tableListGeom = tabRealPointsClassPG.Table();
					if (tableListGeom != null)
						AddTable(tableListGeom);
					var tabRealPointsClassPoints = new HtmlTendonPretensionedGeomOnEdgePoints(Resources, lstPoints);
					var tablePoints = tabRealPointsClassPoints.Table();
					if (tablePoints != null)
						AddTable(tablePoints);

					var dataDrapes = FillPretensionedGroupGeomDataDrape(srcGeom);
					if ((dataDrapes != null) && (dataDrapes.Any()))
					{
						var tabRealPointsClassGeom = new HtmlTableTendonPretensionedGeomDrapes(Resources, dataDrapes);
						var tableDrapesData = tabRealPointsClassGeom.Table();
						if (tableDrapesData != null)
							AddTable(tableDrapesData, Properties.Resources.Drapes);
					}
				}
				//---PretensionedGroupInLine
				else if (curTendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupInLine)
				{
					var srcGeom = curTendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupInLine;
					// True when the actual cross-section has fewer than two components. The value
					// is passed to GetPointName for both point names.
					var oneComp = srcGeom.ActualCrossection.Components.Items.Count<2;
                    List<PretensionedGroupGeomDataInLine> lstGeom = new List<PretensionedGroupGeomDataInLine>()
					{
						new PretensionedGroupGeomDataInLine()
						{
						 InxCssComponentBegin = srcGeom.InxCssComponent + 1,
						 InxCssComponentEnd = srcGeom.InxCssComponentEnd + 1,
						 NumberOfTendonInGroup = srcGeom.NumberOfTendonInGroup,
						 BeginPoint = TendonSourceGeometryPretensionedGroupInLineViewModel.GetPointName(srcGeom.InxCssComponent+1, srcGeom.BeginPoint, oneComp),
						 EndPoint = TendonSourceGeometryPretensionedGroupInLineViewModel.GetPointName(srcGeom.InxCssComponentEnd + 1, srcGeom.EndPoint, oneComp),
						 BeginOffset = srcGeom.BeginOffset,
						 EndOffset = srcGeom.EndOffset
						}
					};

					var lstPoints = FillPointsPretensionedGroup(srcGeom);
					var tabRealPointsClassPG = new HtmlTableTendonPretensionedGeomInLineListGeom(Resources, lstGeom);
					var tabListGeom = tabRealPointsClassPG.Table();
					if (tabListGeom != null)
						AddTable(tabListGeom);
					var tabRealPointsClassPoints = new HtmlTableTendonPretensionedGeomInLinePoints(Resources, lstPoints);
					var tabPoints = tabRealPointsClassPoints.Table();
					if (tabPoints != null)
						AddTable(tabPoints);

					var dataDrapes = FillPretensionedGroupGeomDataDrape(srcGeom);
					if ((dataDrapes != null) && (dataDrapes.Any()))
					{
						var tabRealPointsClassGeom = new HtmlTableTendonPretensionedGeomDrapes(Resources, dataDrapes);
						var tabDrapesData = tabRealPointsClassGeom.Table();
						if (tabDrapesData != null)
							AddTable(tabDrapesData, Properties.Resources.Drapes);
					}
				}
			}
		}
		
		/// <summary>
		/// Maps the three known end-bar positions to localized text. Any other value yields an
		/// empty string.
		/// </summary>
		private string GetTextEndsBarPosition(EndBarPositionType typ)
		{
			switch (typ)
			{
				case EndBarPositionType.TendonsOnEdge:
					return Properties.Resources.BarsOnEnds;

				case EndBarPositionType.HalfDistanceFromEdge:
					return Properties.Resources.BarsHalfDist;

				case EndBarPositionType.FullDistanceFromEdge:
					return Properties.Resources.BarsFullDist;
			}

			return string.Empty;
		}

		/// <summary>
		/// Collects the real points of all spans in order and numbers them from 1. A point within
		/// 1e-3 of one already listed, such as a shared span end, is skipped. Then each curve
		/// segment end not already listed within 1e-5 is inserted as a calculated point before the
		/// listed point with the smallest larger X. Example: with 1 at X=0 and 2 at X=10, an end at
		/// X=4 shifts the old 2 to 3 and becomes the new 2. Ends with no listed point to their
		/// right are not added. Points must have at least as many entries as RealPoints.
		/// </summary>
		IList<OnePointData> FillPointsList(IList<ITendonSourceGeometrySpan> spans)
		{
			var retList = new List<OnePointData>();
			//---points
			int ind = 0;
			foreach (var span in spans)
			{

				for (int i = 0; i < span.RealPoints.Count; i++)
				{
					var ptData = new OnePointData();
					ptData.RealPoint = span.RealPoints[i];
					ptData.Point = new TendonSpanPointData(span.Points[i]);
					// The index is assigned only when the point is kept, so numbering stays
					// consecutive with no gaps left by skipped duplicates.
					if (retList.Where(p => GALVENO.Extension.IsEqualWithTolerance(p.RealPoint, ptData.RealPoint, 1e-3)).Count() == 0)
					{
						ptData.Index = ++ind;
						retList.Add(ptData);
					}
					else
						continue;
				}
				//---calculated pts
				if (span.Curve != null && span.Curve.Segments != null)
				{
					foreach (var segment in span.Curve.Segments)
						if (!retList.Any(s => GALVENO.Extension.IsEqualWithTolerance(s.RealPoint, segment.EndPoint, 1e-5)))
						{
							OnePointData pt = retList
								.Where(p => GALVENO.Extension.IsGreater(p.RealPoint.X, segment.EndPoint.X, 1e-5))
								.MinBy(p => p.RealPoint.X);
							if ((pt != null) && (pt.Index > 0))
							{
								// Every entry from inx onward moves up by one, which frees inx for
								// the calculated point.
								var inx = pt.Index;
								foreach (var p in retList.Where(p => p.Index >= inx))
								{
									p.Index++;
								}
								// Indices run from 1 to Count in list order, so position inx - 1
								// is where the shifted point sat. Inserting there keeps the list
								// sorted by index.
								if (inx <= retList.Count)
								{
									retList.Insert(inx - 1, new OnePointData()
									{
										Index = inx,
										RealPoint = segment.EndPoint,
										Point = new TendonSpanPointData(Properties.Resources.CalculatedPoint)
									});
								}
								else
									retList.Add(new OnePointData()
									{
										Index = inx,
										RealPoint = segment.EndPoint,
										Point = new TendonSpanPointData(Properties.Resources.CalculatedPoint)
									});
							}

						}
				}
			}
			return retList;
		}
	
		/// <summary>
		/// Numbers the polygon's real points from 1 without removing duplicates and leaves Point
		/// unset. Returns null when the polygon or its points are missing or empty.
		/// </summary>
		IList<OnePointData> FillPointsList(ITendonSourceGeometryPolygon polygon)
		{
			if (polygon != null && polygon.RealPoints != null && polygon.RealPoints.Any())
			{
				var retList = new List<OnePointData>();
				//---points
				int ind = 0;
				foreach (var realP in polygon.RealPoints)
				{
					var ptData = new OnePointData();
					ptData.RealPoint = realP;
					ptData.Index = ++ind;
					retList.Add(ptData);
				}
				return retList;
			}
			return null;
		}

		/// <summary>
		/// The running index is passed by ref, so spans are numbered 1, 2, 3 and so on across the
		/// whole list.
		/// </summary>
		IList<OneSpanData> FillSpansData(IList<ITendonSourceGeometrySpan> spans)
		{
			var retList = new List<OneSpanData>();
			int ind = 0;

			foreach (var span in spans)
			{
				var oneSpanData = FillSpanData(span, ref ind);
				retList.Add(oneSpanData);
			}
			return retList;
		}

		/// <summary>
		/// Begin and End are the X of the first and last real points, and Length is their absolute
		/// difference: Begin 12 and End 4 give Length 8. Type stays empty for a span type outside
		/// Type1 to Type7.
		/// </summary>
		OneSpanData FillSpanData(ITendonSourceGeometrySpan span, ref int index)
		{
			var retVal = new OneSpanData();
			var realP1 = span.RealPoints[0];
			var realP2 = span.RealPoints[span.Points.Count - 1];
			retVal.Index = ++index;
			retVal.Begin = realP1.X;
			retVal.End = realP2.X;
			retVal.Length = Math.Abs(retVal.End - retVal.Begin);
			retVal.Type = string.Empty;
			var s = span.Curve.StartPoint;
			switch (span.SpanType)
			{
				case SourceGeometrySpanType.Type1:
					retVal.Type = Properties.Resources.SpanType1;
					break;
				case SourceGeometrySpanType.Type2:
					retVal.Type = Properties.Resources.SpanType2;
					break;
				case SourceGeometrySpanType.Type3:
					retVal.Type = Properties.Resources.SpanType3;
					break;
				case SourceGeometrySpanType.Type4:
					retVal.Type = Properties.Resources.SpanType4;
					break;
				case SourceGeometrySpanType.Type5:
					retVal.Type = Properties.Resources.SpanType5;
					break;
				case SourceGeometrySpanType.Type6:
					retVal.Type = Properties.Resources.SpanType6;
					break;
				case SourceGeometrySpanType.Type7:
					retVal.Type = Properties.Resources.SpanType7;
					break;
			}
			retVal.IsValid = span.IsValid;
			return retVal;
		}

		/// <summary>
		/// Static handler. The sender is the chapter itself, because the constructor subscribes it
		/// to its own event.
		/// </summary>
		static void OnDataContextChanged
				   (object sender, DependencyPropertyChangedEventArgs e)
		{
			var p = sender as ProtocolTendonGeometryChapter;
			p.SetItemsSource();
		}

		/// <summary>
		/// Walks the segments while carrying pt as the start of the current segment, because the
		/// segment methods need that start point by ref. A parabola gets Radius = 1/|minimal
		/// curvature|, which is left unset when the curvature is zero. Angles are converted from
		/// degrees to radians. Where the end tangent of one segment differs from the start tangent
		/// of the next, an extra Point row records the kink angle. Example: a 2° kink gives about
		/// 0.0349 rad. Returns null for a null polyline.
		/// </summary>
		IList<SegmentCurvatureData> FillSegmentCurvature(IPolyLine2D tendonPoly)
		{
			if (tendonPoly == null) return null;

			var lstRetV = new List<SegmentCurvatureData>();
			var pt = (Point)tendonPoly.StartPoint;

			for (int idx = 0; idx < tendonPoly.Segments.Count; ++idx)
			{
				var oneSegm = tendonPoly.Segments[idx];
				var len = oneSegm.GetLength(ref pt);

				var oneData = new SegmentCurvatureData() { XBegin = pt.X, XEnd = oneSegm.EndPoint.X, Length = len };
				if (oneSegm is ParabolicArcSegment2D)
				{
					var oneP2 = oneSegm as ParabolicArcSegment2D;
					oneData.Type = Properties.Resources.Parabola;
					var curv = Math.Abs(oneP2.GetMinimalCurvature(ref pt));
					if (!curv.IsZero())
						oneData.Radius = 1.0 / curv;
					oneData.Angle = Math.Abs(oneP2.GetAngle(ref pt)) / 180.0 * Math.PI;
				}
				else if (oneSegm is CircularArcSegment2D)
				{
					var oneC = oneSegm as CircularArcSegment2D;
					oneData.Type = Properties.Resources.CircularArc;
					oneData.Radius = oneC.GetRadius(ref pt);
					oneData.Angle = Math.Abs(oneC.GetAngle(ref pt)) / 180.0 * Math.PI;
				}
				else
				{
					oneData.Type = Properties.Resources.Straight;
				}
				lstRetV.Add(oneData);
				//check delta angle
				if (idx + 1 < tendonPoly.Segments.Count) //except last
				{
					var oneSeg2 = tendonPoly.Segments[idx + 1];

					// Compares the tangent at the end (parameter 1) of the current segment with
					// the tangent at the start (parameter 0) of the next one. Vector.AngleBetween
					// returns degrees.
					var tng1 = oneSegm.GetTangentOnSegment(ref pt, 1);
					var pint2 = (Point)oneSegm.EndPoint;
					var tng2 = oneSeg2.GetTangentOnSegment(ref pint2, 0);

					var dAngl = Math.Abs(Vector.AngleBetween(tng1, tng2));
					if (!dAngl.IsZero())
						lstRetV.Add(new SegmentCurvatureData() { XBegin = oneSegm.EndPoint.X, Type = Properties.Resources.Point, Angle = dAngl / 180 * Math.PI });
				}
				// Moves the start point forward so the next segment is measured from its own
				// start.
				pt = (Point)oneSegm.EndPoint;
			}
			return lstRetV;
		}

		/// <summary>
		/// Used by both pretensioned branches. It numbers the returned positions from 1, ignores
		/// the out list, and returns null when there are no positions.
		/// </summary>
		IList<OnePointData> FillPointsPretensionedGroup(ITendonSourceGeometryPretensionedGroupBase sourceGeom)
		{
			if (sourceGeom == null) return null;
			var retList = new List<OnePointData>();
			IList<Point> posInCce;
			var positions = sourceGeom.GetPositionsInCss(out posInCce);

			if ((positions != null) && (positions.Count > 0))
			{
				int ind = 0;
				foreach (var pt in positions)
				{
					retList.Add(new OnePointData()
					{
						Index = ++ind,
						RealPoint = new Point(pt.X, pt.Y)
					});
				}
				return retList;
			}
			return null;
		}

		/// <summary>
		/// Copies each drape's position, direction, relative flag and offset. Returns null when the
		/// drape container is missing or its list is null or empty, which is why the caller checks
		/// both null and Any().
		/// </summary>
		IList<PretensionedGroupGeomDataDrape> FillPretensionedGroupGeomDataDrape(ITendonSourceGeometryPretensionedGroupBase sourceGeom)
		{
			if ((sourceGeom == null) || (sourceGeom.Drapes == null)) return null;
			var retList = new List<PretensionedGroupGeomDataDrape>();

			IEnumerable<ITendonSourceGeometryPretensionedDrape> lstDrapes = sourceGeom.Drapes.Drapes;

			if ((lstDrapes != null) && (lstDrapes.Any()))
			{
				foreach (var drape in lstDrapes)
				{
					retList.Add(new PretensionedGroupGeomDataDrape()
					{
						Position = drape.Position,
						Direction = drape.Direction,
						Relative = drape.Relative,
						Offset = drape.Offset
					});
				}

				return retList;
			}
			return null;
		}
	}
}
