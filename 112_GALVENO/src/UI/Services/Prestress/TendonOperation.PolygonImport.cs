/*
 * Reads and writes the text blocks that describe bonded tendon geometry in XML, either as polygon
 * point lists for the XY and XZ projections or as span lists with two or three points per span. On
 * import, the text of an element is stripped of its own tags, split into lines, and each line is
 * split into tokens; numbers are parsed with the invariant culture after commas are turned into
 * decimal points, and lengths go through the GL or PL converter's ConvertBack. Span point lines
 * are matched to span lines by a leading 1-based span index, and each span starts at the previous
 * span's end point. Export writes the same token layouts through the converters' Convert, so its
 * output has the shape the import methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System.Text;
using CI.Common.UnitConverters;
using CI.Common.CheckMember;
using CI.DataModel;
using System.Xml.Schema;
using System.Xml.XPath;

namespace GALVENO.UI.Services.Prestress
{
	 internal partial class TendonOperation 
    {
        /// <summary>
        /// Builds one tendon from each BondedTendonPolygon element and appends it to newTendons.
        /// The root may be the polygon container itself or an element that wraps it in
        /// BondedTendons. Each polygon needs a BondedTendonData child; its parsed lines give the
        /// primary geometry and, after the tendon is created, its other data. The XY and XZ
        /// polygons are filled from their own child elements and then remapped through spansMapper.
        /// A tendon is added only when CreateTendon returns one.
        /// </summary>
        private static void ImportTendonPolygon(TendonDesignerProject project, 
            IDesignMember designMember, 
            DesignMemberStageContext stageContext, 
            XElement root,
            IList<ITendon> newTendons, 
            SpansMapper spansMapper)
        {
            ITendon newTendon = null;
            // polygon data have to be found in "BondedTendonPolygon"
            if (root == null)
                return;
            // When a BondedTendons wrapper is present, descend into its first instance; otherwise
            // the polygons are looked for directly under root.
            if (root.Elements("BondedTendons").Any())
                root = root.Elements("BondedTendons").FirstOrDefault();
            if ((root == null) || !root.Elements("BondedTendonPolygon").Any())
                return;
            // The stage context's members, when present, replace the design member's members, so
            // beamLength matches the members of that stage.
            IEnumerable<IModelItem> members = designMember.Members;
            if (stageContext != null)
                members = stageContext.Members;
            double beamLength = 0;
            // foreach casts every item to IMember1D, so every member in the list must be one, or
            // an InvalidCastException is thrown; beamLength is the sum of their geometric lengths.
            foreach (IMember1D member in members)
            {
                beamLength += member.Geometry.GetLength();
            }
            var tendonGeomFactory = project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory();
            foreach (var tendonElements in root.Elements("BondedTendonPolygon"))
            {
                // A polygon element without BondedTendonData is skipped entirely, and no tendon is
                // created for it.
                XElement itemRoot = tendonElements.Elements("BondedTendonData").FirstOrDefault();
                if (itemRoot != null)
                {
                    // The data block is split into lines once, and the same array feeds both
                    // ParsePrimaryGeometry and SetTendonData further down.
                    string[] parLines = StringHelper.ParseLine(ParseXmlLines(itemRoot, "BondedTendonData"));
                    var projection = ParsePrimaryGeometry(parLines);

                    ITendonSourceGeometry geometry = tendonGeomFactory.CreateSourceGeometry2DPolygons();
                    // The pattern check guards the polygon-specific setup; if the factory returns
                    // another geometry kind, the element produces no tendon.
                    if (geometry is ITendonSourceGeometry2DPolygons geometryPolygon)
                    {
                        geometryPolygon.PrimaryGeometry = projection;
                        // XY projection
                        CreateTendonSourceGeometryPolygon(tendonGeomFactory,
                            tendonElements.Elements("BondedTendonPolygonXY"),
                            CI.Geometry2D.Projection2D.XY,
                            beamLength,
                            geometryPolygon.PolygonXY);
                        // The points are remapped only after all of them have been read, so every
                        // horizontal distance read from the file passes through the mapper exactly
                        // once.
                        UpdatePolygon(geometryPolygon.PolygonXY, spansMapper);
                        // XZ projection
                        CreateTendonSourceGeometryPolygon(tendonGeomFactory,
                            tendonElements.Elements("BondedTendonPolygonXZ"),
                            CI.Geometry2D.Projection2D.XZ,
                            beamLength,
                            geometryPolygon.PolygonXZ);
                        UpdatePolygon(geometryPolygon.PolygonXZ, spansMapper);

                        // The geometry object is passed on unchanged, so the tendon receives the
                        // polygons filled above.
                        newTendon = CreateTendon(null, project, designMember, 0, true, stageContext,
                             TendonCreationType.Polygon1, geometry);
                        if (newTendon != null)
                        {
                            SetTendonData(newTendon, project, parLines);
                            newTendons.Add(newTendon);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each point's horizontal distance with the master position that spansMapper
        /// returns for it. With a null mapper the positions stay as they were read.
        /// </summary>
        private static void UpdatePolygon(ITendonSourceGeometryPolygon polygon, SpansMapper spansMapper)
        {
            if (spansMapper == null)
                return;
            foreach (var pt in polygon.Points)
            {
                double pos = pt.HorizontalDistanceValue;
                pt.HorizontalDistanceValue = spansMapper.GetMasterPosition(pos, true);
            }
        }

        /// <summary>
        /// Checks whether every span described in the elements can be read and starts within
        /// beamLength. For each span line, numbered from 1, the point lines with that leading index
        /// are collected; the span fails unless there are two or three of them, the span line has
        /// exactly three tokens with an integer first, and the converted begin position in the
        /// second token is not greater than beamLength. The third token is not read here. Elements
        /// lacking SpansData or SpansPoints are skipped, so no elements, or none with both blocks,
        /// gives true.
        /// </summary>
        private static bool CanReductSpans(IEnumerable<XElement> elements, double beamLength)
        {
            foreach (var el in elements)
            {
                XElement itemRoot = el.Elements("SpansData").FirstOrDefault();
                if (itemRoot != null)
                {
                    string[] spanLines = StringHelper.ParseLine(ParseXmlLines(itemRoot, "SpansData"));
                    XElement pointsRoot = el.Elements("SpansPoints").FirstOrDefault();
                    if (pointsRoot != null)
                    {
                        string[] pointLines = StringHelper.ParseLine(ParseXmlLines(pointsRoot, "SpansPoints"));
                        int spanIndex = 1;
                        // The point lines are scanned in full for every span line, so points of a
                        // span may appear anywhere in the block; within a span they keep their
                        // file order.
                        foreach (string spanLine in spanLines)
                        {
                            List<string> spanPoints = new List<string>();
                            foreach (string pointLine in pointLines)
                            {
                                if (GetSpanIndex(pointLine, spanIndex))
                                {
                                    spanPoints.Add(pointLine);
                                }
                            }

                            if (spanPoints.Count < 2 || spanPoints.Count > 3)
                                return false;

                            var arr = spanLine.Split((new[] { ' ', ';', '\r', '\t', '\n' }), StringSplitOptions.RemoveEmptyEntries);
                            if (arr.Length != 3)
                                return false;

                            var style = System.Globalization.NumberStyles.Any;
                            int val = 0;
                            if (!int.TryParse(arr[0], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                                return false;

                            GLConverter conv = new GLConverter();
                            double bottomPoint = 0;
                            // Commas become periods because the invariant culture reads only a
                            // period as the decimal point; with NumberStyles.Any a comma would
                            // otherwise be taken as a thousands separator.
                            if (!double.TryParse(arr[1].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out bottomPoint))
                                return false;
                            bottomPoint = (double)conv.ConvertBack(bottomPoint, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

                            if (bottomPoint.IsGreater(beamLength))
                                return false;

                            spanIndex++;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Appends the spans read from each element to spanList, each tagged with the given
        /// projection. Point lines are grouped per span exactly as in CanReductSpans. The result is
        /// true when spanList holds any span afterwards, which also counts spans that were in it
        /// before the call.
        /// </summary>
        private static bool CreateTendonSourceGeometrySpanList(ITendonGeometryItemFactory tendonGeomFactory,
            IEnumerable<XElement> elements, CI.Geometry2D.Projection2D projection,
            double beamLength, IList<ITendonSourceGeometrySpan> spanList, bool reduct)
        {
            foreach (var el in elements)
            {
                XElement itemRoot = el.Elements("SpansData").FirstOrDefault();
                if (itemRoot != null)
                {
                    string[] spanLines = StringHelper.ParseLine(ParseXmlLines(itemRoot, "SpansData"));
                    XElement pointsRoot = el.Elements("SpansPoints").FirstOrDefault();
                    if (pointsRoot != null)
                    {
                        string[] pointLines = StringHelper.ParseLine(ParseXmlLines(pointsRoot, "SpansPoints"));
                        int spanIndex = 1;
                        // lastPoint is reset for each element, so chaining of shared start and end
                        // points runs only within one element's spans.
                        ITendonSourceGeometrySpanPointBase lastPoint = null;
                        foreach (string spanLine in spanLines)
                        {
                            List<string> spanPoints = new List<string>();
                            foreach (string pointLine in pointLines)
                            {
                                if (GetSpanIndex(pointLine, spanIndex))
                                {
                                    spanPoints.Add(pointLine);
                                }
                            }

                            // A rejected span returns null and leaves lastPoint unchanged, so the
                            // next accepted span starts at the end point of the last accepted one.
                            var newSpan = CreateSourceGeometrySpan(tendonGeomFactory, spanLine, spanPoints, beamLength, lastPoint, reduct);
                            if (newSpan != null)
                            {
                                // The span's end point object becomes the next span's start point,
                                // so two adjacent spans share one point instance.
                                lastPoint = newSpan.EndPoint;
                                newSpan.Projection = projection;
                                spanList.Add(newSpan);
                            }
                            // spanIndex advances even for a rejected span, so the point lines stay
                            // matched to their own span line.
                            spanIndex++;
                        }
                    }
                }
            }
            return spanList.Any();
        }

        /// <summary>
        /// Fills the polygon from the first PolygonPoints child found among all the given elements,
        /// one point per line; lines that do not parse are skipped. beamLength is not read. Returns
        /// whether the polygon has any points afterwards, including points it held before the call.
        /// </summary>
        private static bool CreateTendonSourceGeometryPolygon(ITendonGeometryItemFactory tendonGeomFactory, 
            IEnumerable<XElement> elements, CI.Geometry2D.Projection2D projection, 
            double beamLength, ITendonSourceGeometryPolygon polygon)
        {
            var pointsRoot = elements.Elements("PolygonPoints").FirstOrDefault();
            if (pointsRoot != null)
            {
                string[] pointLines = StringHelper.ParseLine(ParseXmlLines(pointsRoot, "PolygonPoints"));
                foreach (string pointLine in pointLines)
                {
                    var newPoint = CreateSourceGeometryPolygon(tendonGeomFactory, pointLine);
                    if (newPoint != null)
                    {
                        polygon.AddPoint(newPoint);
                    }
                }
            }

            return polygon.Points.Any();
        }

        /// <summary>
        /// Tells whether a span point line belongs to the span with the given 1-based index. The
        /// line needs at least five tokens, separated by spaces, semicolons, tabs or line breaks,
        /// with repeated separators ignored, and its first token must parse as that integer. For
        /// example, "2 1 0 0,5 3" belongs to span 2.
        /// </summary>
        private static bool GetSpanIndex(string pointLine, int spanIndex)
        {
            var arr = pointLine.Split((new[] { ' ', ';', '\r', '\t', '\n' }), StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length < 5)
                return false;

            var style = System.Globalization.NumberStyles.Any;
            int val = 0;
            if (!int.TryParse(arr[0], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                return false;

            return val == spanIndex;
        }

        /// <summary>
        /// Builds one span from a span line "type begin end" and its two or three point lines. With
        /// reduct set, a span that begins at or beyond beamLength is dropped. A span that ends
        /// beyond it is cut at beamLength, and its middle point is scaled by the kept share of the
        /// span. For example, begin 20, end 30 and beamLength 25 give reductionCoeff (25 - 20) /
        /// (30 - 20) = 0.5 and an end of 25. A span whose length after trimming is zero or negative
        /// is dropped. Without reduct none of these checks apply.
        /// </summary>
        private static ITendonSourceGeometrySpan CreateSourceGeometrySpan(ITendonGeometryItemFactory tendonGeomFactory, string spanLine, 
            IList<string> pointLines, double beamLength, ITendonSourceGeometrySpanPointBase prevSpanLastPoint, bool reduct)
        {
            // 2.) Span data
            if (pointLines.Count < 2 || pointLines.Count > 3)
                return null;

            var arr = spanLine.Split((new[] { ' ', ';', '\r', '\t', '\n' }), StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length != 3)
                return null;

            var style = System.Globalization.NumberStyles.Any;
            int val = 0;
            if (!int.TryParse(arr[0], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                return null;

            GLConverter conv = new GLConverter();
            double bottomBeginPoint = 0;
            if (!double.TryParse(arr[1].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out bottomBeginPoint))
                return null;
            bottomBeginPoint = (double)conv.ConvertBack(bottomBeginPoint, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

            double bottomEndPoint = 0;
            if (!double.TryParse(arr[2].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out bottomEndPoint))
                return null;
            bottomEndPoint = (double)conv.ConvertBack(bottomEndPoint, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

            double reductionCoeff = 1.0;
            if (reduct)
            {
                if (bottomBeginPoint.IsGreaterOrEqual(beamLength))
                    return null;
                if (reduct && bottomEndPoint.IsGreater(beamLength))
                {
                    // The ratio is the fraction of the original span that is kept. The zero guard
                    // avoids dividing by a non-positive length; such a span is then dropped by the
                    // length check just below.
                    reductionCoeff = (bottomEndPoint - bottomBeginPoint).IsLesserOrEqual(0.0) ? 0.0 : (beamLength - bottomBeginPoint) / (bottomEndPoint - bottomBeginPoint);
                    bottomEndPoint = beamLength;
                }

                if ((bottomEndPoint - bottomBeginPoint).IsLesserOrEqual(0.0))
                    return null;
            }

            var newSpan = tendonGeomFactory.CreateSourceGeometrySpan(ConvertSpanTypeBack(val));
            // 3.) Points
            string startPoint = pointLines.ElementAt(0);
            // When a previous span exists, its end point is reused and the first point line of
            // this span is not parsed. Only the first span of a chain builds its start point from
            // the file.
            newSpan.StartPoint = prevSpanLastPoint == null ?  CreateSpanPoint(tendonGeomFactory, startPoint, bottomEndPoint - bottomBeginPoint) : prevSpanLastPoint;
            if (pointLines.Count() == 3)
            {
                string middlePoint = pointLines.ElementAt(1);
                // Only the middle point receives reductionCoeff; the start and end points use the
                // default factor of 1.0. Every point is given the span length after trimming.
                var mp = CreateSpanPoint(tendonGeomFactory, middlePoint, bottomEndPoint - bottomBeginPoint, reductionCoeff);
                AddMiddlePoint(newSpan, mp);
                string endPoint = pointLines.ElementAt(2);
                newSpan.EndPoint = CreateSpanPoint(tendonGeomFactory, endPoint, bottomEndPoint - bottomBeginPoint);
            }
            else
            {
                string endPoint = pointLines.ElementAt(1);
                newSpan.EndPoint = CreateSpanPoint(tendonGeomFactory, endPoint, bottomEndPoint - bottomBeginPoint);
            }

            // The top and bottom lines are both the same straight segment on y = 0 from begin to
            // end. Export reads begin and end back from the bottom line.
            PolyLine2D polyTop = new PolyLine2D();
            polyTop.StartPoint = new IdaComPoint2D(bottomBeginPoint, 0);
            polyTop.Segments.Add(new LineSegment2D(new IdaComPoint2D(bottomEndPoint, 0)));
            newSpan.TopLine = polyTop;

            PolyLine2D polyBottom = new PolyLine2D();
            polyBottom.StartPoint = new IdaComPoint2D(bottomBeginPoint, 0);
            polyBottom.Segments.Add(new LineSegment2D(new IdaComPoint2D(bottomEndPoint, 0)));
            newSpan.BottomLine = polyBottom;

            return newSpan;
        }

        /// <summary>
        /// Parses a polygon point line "vertical-type vertical-value horizontal-value". The
        /// vertical value goes through the PL converter and the horizontal value through the GL
        /// converter, the same order and converters that ExportTendonPolygonGeometry writes. Any
        /// line without exactly three tokens, or with a token that does not parse, gives null.
        /// </summary>
        private static ITendonSourceGeometryPolygonPoint CreateSourceGeometryPolygon(ITendonGeometryItemFactory tendonGeomFactory,
            string spanLine)
        {
            // 1.) Parse Line
            var arr = spanLine.Split((new[] { ' ', ';', '\r', '\t', '\n' }), StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length != 3)
                return null;

            var style = System.Globalization.NumberStyles.Any;
            int val = 0;
            if (!int.TryParse(arr[0], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                return null;

            PLConverter connv = new PLConverter();
            double posY = 0;
            if (!double.TryParse(arr[1].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posY))
                return null;
            posY = (double)connv.ConvertBack(posY, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

            GLConverter conv = new GLConverter();
            double posX = 0;
            if (!double.TryParse(arr[2].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posX))
                return null;
            posX = (double)conv.ConvertBack(posX, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

            // Create Point
            var newPoint = tendonGeomFactory.CreateSourceGeometryPolygonPoint();
            newPoint.VerticalDistance = ConvertVertDistTypeBack(val);
            newPoint.VerticalDistanceValue = posY;
            newPoint.HorizontalDistanceValue = posX;

            return newPoint;
        }

        /// <summary>
        /// Parses a span point line. Token 0 is the span index, used only by GetSpanIndex; token 1
        /// selects the point type, token 2 the vertical distance type, and token 3 is the vertical
        /// value passed through the PL converter. The remaining tokens depend on the point type. A
        /// straight point reads its straight length from token 4. A horizontal-length point needs
        /// eight tokens: the distance reference in 4, the distance in 5, the length in 6 and the
        /// relative flag in 7. A radius point reads the minimum radius from 4 and optional left and
        /// right straight lengths from 5 and 6. Any other point type gives null.
        /// </summary>
        private static ITendonSourceGeometrySpanPointBase CreateSpanPoint(ITendonGeometryItemFactory tendonGeomFactory, string pointLine, double spanLength, double reductionCoeff = 1.0)
        {
            GLConverter glconv = new GLConverter();
            PLConverter plconv = new PLConverter();

            // 1.) Parse Line
            var arr = pointLine.Split((new[] { ' ', ';', '\r', '\t', '\n' }), StringSplitOptions.RemoveEmptyEntries);
            // Five tokens is the least any point type needs, so token 4 exists in every branch
            // below.
            if (arr.Length < 5)
                return null;

            var style = System.Globalization.NumberStyles.Any;
            int val = 0;
            if (!int.TryParse(arr[1], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                return null;

            // Create Point
            var newPoint = tendonGeomFactory.CreateSourceGeometrySpanPoint(ConvertPointTypeBack(val));
            val = 0;
            if (!int.TryParse(arr[2], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                return null;

            newPoint.VerticalDistance = ConvertVertDistTypeBack(val);
            double posY = 0;
            if (!double.TryParse(arr[3].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posY))
                return null;
            newPoint.VerticalDistanceValue = (double)plconv.ConvertBack(posY, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

            if (newPoint is ITendonSourceGeometrySpanPoint pointType)
            {
                double posX = 0;
                if (!double.TryParse(arr[4].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posX))
                    return null;
                pointType.StraightLength = (double)glconv.ConvertBack(posX, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (newPoint is ITendonSourceGeometrySpanPointHorizontalLength pointType6)
            {
                // The relative flag in token 7 is set before the distance and length values,
                // because the scaling below depends on Relative and both setters also receive the
                // span length.
                if (arr.Length < 8)
                    return null;

                val = 0;
                if (!int.TryParse(arr[4], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                    return null;
                
                pointType6.SetHorizontalDistance(ConvertHorizontalDistanceFromBack(val), spanLength);

                val = 0;
                if (!int.TryParse(arr[7], style, System.Globalization.CultureInfo.InvariantCulture, out val))
                    return null;

                pointType6.SetRelative(val == 1, spanLength);

                double posX = 0;
                if (!double.TryParse(arr[5].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posX))
                    return null;

                posX = (double)glconv.ConvertBack(posX, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

                // Only absolute distances are scaled on a trimmed span. For example, with
                // reductionCoeff 0.5 an absolute distance of 4 becomes 2, while a relative value
                // stays unchanged.
                if (!pointType6.Relative && reductionCoeff.IsLesser(1.0))
                    posX *= reductionCoeff;

                pointType6.SetHorizontalDistanceValue(posX, spanLength);

                posX = 0;
                if (!double.TryParse(arr[6].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posX))
                    return null;

                posX = (double)glconv.ConvertBack(posX, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);

                // The length column is passed through the unit converter, like the distance
                // column above. It is scaled only for absolute values on a trimmed span.
                if (!pointType6.Relative && reductionCoeff.IsLesser(1.0))
                    posX *= reductionCoeff;
                pointType6.SetLength(posX, spanLength);

            }
            else if (newPoint is ITendonSourceGeometrySpanPointRadius pointType8)
            {
                double posX = 0;
                if (!double.TryParse(arr[4].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posX))
                    return null;

                // The minimum radius is never scaled. The optional straight lengths are always
                // multiplied by reductionCoeff, which has no effect when it is 1.0.
                pointType8.MinRadius = (double)glconv.ConvertBack(posX, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture);
                if (arr.Length > 5)
                {
                    posX = 0;
                    if (!double.TryParse(arr[5].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posX))
                        return null;

                    pointType8.StraightLengthLeft = (double)glconv.ConvertBack(posX, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) * reductionCoeff;
                }

                if (arr.Length > 6)
                {
                    posX = 0;
                    if (!double.TryParse(arr[6].Replace(',', '.'), style, System.Globalization.CultureInfo.InvariantCulture, out posX))
                        return null;

                    pointType8.StraightLengthRight= (double)glconv.ConvertBack(posX, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) * reductionCoeff;
                }
            }
            else
                return null;

            return newPoint;
        }

        /// <summary>
        /// Attaches a middle point to spans of types 2 to 5, the only kinds checked here. For any
        /// other span kind the point is not attached and is dropped.
        /// </summary>
        private static void AddMiddlePoint(ITendonSourceGeometrySpan span, ITendonSourceGeometrySpanPointBase point)
        {
            if (span is ITendonSourceGeometrySpanType2 span2)
            {
                span2.MidPoint = point;
                return;
            }

            if (span is ITendonSourceGeometrySpanType3 span3)
            {
                span3.MidPoint = point;
                return;
            }

            if (span is ITendonSourceGeometrySpanType4 span4)
            {
                span4.MidPoint = point;
                return;
            }

            if (span is ITendonSourceGeometrySpanType5 span5)
            {
                span5.MidPoint = point;
            }
        }

        /// <summary>
        /// Returns the element's XML text with its own opening and closing tags removed, leaving
        /// the inner text for line parsing. The match is on the exact tag "&lt;name&gt;", with no
        /// attributes.
        /// </summary>
        private static string ParseXmlLines(XElement root, string removeString)
        {
            return root.ToString().Replace("<" + removeString + ">", string.Empty).Replace("</" + removeString + ">", string.Empty);
        }

        /// <summary>
        /// Writes one line per point, "vertical-type vertical-value horizontal-value" followed by a
        /// space and CRLF, inside PolygonPoints tags. The values go through the PL and GL
        /// converters with the invariant culture, matching what CreateSourceGeometryPolygon reads
        /// back.
        /// </summary>
        private static string ExportTendonPolygonGeometry(IEnumerable<ITendonSourceGeometryPolygonPoint> points)
        {
            string members = string.Empty;
            PLConverter conv = new PLConverter();
            GLConverter conv2 = new GLConverter();
            foreach (var point in points)
            {
                members += ConvertVertDistType(point.VerticalDistance) + " ";
                members += (string)conv.Convert(point.VerticalDistanceValue, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                members += (string)conv2.Convert(point.HorizontalDistanceValue, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                members += "\r\n";
            }
            return "<PolygonPoints>\r\n" + members + "</PolygonPoints>\r\n";
        }

        /// <summary>
        /// Writes a SpansData block with one "type begin end" line per span, followed by a
        /// SpansPoints block with one line per point, each prefixed by the 1-based span index that
        /// GetSpanIndex uses for grouping. The type-specific fields follow the order that
        /// CreateSpanPoint reads.
        /// </summary>
        private static string ExportTendonSpanGeometry(IList<ITendonSourceGeometrySpan> spans)
        {
            // The decimal settings of the GL and PL units are shared through the UnitDataControler
            // instance. They are raised to at least 5 and 2 decimals for the export and restored
            // to the saved values once the text is built.
            int xprecission = UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals;
            int yprecission = UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals;
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = Math.Max(5, xprecission);
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = Math.Max(2, yprecission);

            GLConverter conv = new GLConverter();
            PLConverter conv2 = new PLConverter();

            string members = string.Empty;
            string spanPoints = string.Empty;
            int index = 1;
            foreach (var span in spans)
            {
                members += ConvertSpanType(span.SpanType) + " ";
                members += (string)conv.Convert(span.BottomLine.StartPoint.X, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                // The span end is the X of the last segment's end point on the bottom line, so
                // every span must have at least one bottom segment.
                members += (string)conv.Convert(span.BottomLine.Segments[span.BottomLine.Segments.Count - 1].EndPoint.X, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + "\r\n";

                foreach (var point in span.Points)
                {
                    spanPoints += index.ToString() + " ";
                    spanPoints += ConvertPointType(point) + " ";
                    spanPoints += ConvertVertDistType(point.VerticalDistance) + " ";
                    spanPoints += (string)conv2.Convert(point.VerticalDistanceValue, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                    if (point is ITendonSourceGeometrySpanPoint pointType)
                    {
                        spanPoints += (string)conv.Convert(pointType.StraightLength, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                    }
                    else if (point is ITendonSourceGeometrySpanPointHorizontalLength pointType4)
                    {
                        spanPoints += ConvertHorizontalDistanceFrom(pointType4.HorizontalDistance) + " ";
                        spanPoints += (string)conv.Convert(pointType4.HorizontalDistanceValue, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                        spanPoints += (string)conv.Convert(pointType4.Length, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                        // The relative flag is written as 1 or 0, the values that the import
                        // compares against 1.
                        spanPoints += pointType4.Relative ? "1" : "0";
                    }
                    else if (point is ITendonSourceGeometrySpanPointRadius pointType6)
                    {
                        spanPoints += (string)conv.Convert(pointType6.MinRadius, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                        spanPoints += (string)conv.Convert(pointType6.StraightLengthLeft, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                        spanPoints += (string)conv.Convert(pointType6.StraightLengthRight, typeof(double), null, System.Globalization.CultureInfo.InvariantCulture) + " ";
                    }

                    spanPoints += "\r\n";
                }

                index++;
            }
            var res = "<SpansData>\r\n" + members + "</SpansData>\r\n" + "<SpansPoints>\r\n" + spanPoints + "</SpansPoints>\r\n"; 
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = xprecission;
            UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = yprecission;
            return res;
        }


        /// <summary>
        /// Maps Checked, HalfChecked, CrossChecked and QuestionChecked to "1" through "4"; any
        /// other value gives "0".
        /// </summary>
        private static string ConvertTendonIndication(TendonIndication indication)
        {
            switch (indication)
            {
                case TendonIndication.Checked:
                    return "1";
                case TendonIndication.HalfChecked:
                    return "2";
                case TendonIndication.CrossChecked:
                    return "3";
                case TendonIndication.QuestionChecked:
                    return "4";
            }

            return "0";
        }

        /// <summary>
        /// Maps 2, 3 and 4 back to their indications. Every other value, including 0 and 1, gives
        /// Checked.
        /// </summary>
        private static TendonIndication ConvertTendonIndicationBack(int type)
        {
            switch (type)
            {
                case 2:
                    return TendonIndication.HalfChecked;
                case 3:
                    return TendonIndication.CrossChecked;
                case 4:
                    return TendonIndication.QuestionChecked;
            }

            return TendonIndication.Checked;
        }


        /// <summary>
        /// Removes the first four characters when the enum name contains "Type"; a name such as
        /// Type3 would give "3". Names without "Type" give "0".
        /// </summary>
        private static string ConvertProcedureType(ProcedureType type)
        {
            var str = type.ToString();
            if (str.Contains("Type"))
                return str.Remove(0, 4);
            return "0";
        }
    }
}
