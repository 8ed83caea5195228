/*
 * Draws one bar's 1D result onto every 2D scene registered for its element, either as a pen line
 * or as a filled strip across the bar. The end widths come from the first and last result entries,
 * scaled by MinValue, or from a matching bar's length when Bars is set. Where the two end values
 * have opposite signs, the bar is split at the interpolated zero crossing and each half gets its
 * own colour value. With a palette active, each value picks an isoband, and pens and brushes are
 * cached in PenByElement and BrushPenByIsoband across calls. Model and isoband data are read under
 * the SourceObject lock, while Bars and ScenesByElement are read under the Tag lock.
 */
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesignCalculator.Result;
using System.Windows;
using CI.GraphicModel.Strategy.RegionStrategy;
using System.Windows.Media;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;


namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult1DPresenter
    {
        private sealed partial class PositionReader
        {
            /// <summary>
            /// Item2 supplies the node indices and the result entries, and Item1 is the bar that
            /// BarMatchFilter compares against the Bars collection.
            /// </summary>
            internal void DrawResultElement(Tuple<IBaseBar2D, ResultElement1D> barAndElement)
            {
                BarMatchFilter barMatch = new BarMatchFilter();
                barMatch.BarAndElement = barAndElement;

                IPoint3D startPoint;
                IPoint3D endPoint;
                // Node coordinates are read under the same lock that guards the isoband and pen
                // caches further down.
                lock (SourceObject)
                {
                    startPoint = Result.Model.Points[barAndElement.Item2.Element.BeginNode];
                    endPoint = Result.Model.Points[barAndElement.Item2.Element.EndNode];
                }

                // The value at FirstIndex of the first and last entries gives the signed end
                // widths. For example, 0.4 with MinValue 10 gives normN1 = 4.
                float dPos1 = barAndElement.Item2.ResultList.FirstOrDefault().ResultList[FirstIndex];
                double normN1 = dPos1 * MinValue;

                float dPos2 = barAndElement.Item2.ResultList.LastOrDefault().ResultList[FirstIndex];
                double normN2 = dPos2 * MinValue;
                var values = barAndElement.Item2.ResultList;

                // The mean over all entries decides whether the bar is drawn at all and colours
                // the single-line and single-polygon cases.
                float averageValue = (float)values.Average(ReadFirstValue);

                // Averages strictly between -MaxValue and Offset draw nothing, so small results
                // leave the bar empty.
                if (averageValue <= -MaxValue || averageValue >= Offset)
                {
                    Point p1, p2;
                    Vector perpendicularVector;

                    p1 = new Point(startPoint.X, startPoint.Y);
                    p2 = new Point(endPoint.X, endPoint.Y);

                    // The length is taken before Normalize, because the midpoint placement below
                    // needs the real span and the unit direction separately.
                    var diff = p2 - p1;

                    double diffLength = diff.Length;

                    diff.Normalize();
                    // Rotating the unit direction by 90 degrees gives the direction in which the
                    // strip is offset on both sides of the bar axis.
                    perpendicularVector = new Vector(-diff.Y, diff.X);

                    IBaseBar2D barStart;

                    // When Bars is set, both end widths become equal. That sends drawing into the
                    // line branch, and no sign split can occur unless the value is zero.
                    if (Bars != null)
                    {
                        lock (Tag)
                        {
                            barStart = Bars.FirstOrDefault(barMatch.MatchesBar);
                            if (barStart != null)
                            {

                                // A matching bar's length replaces the result-based widths at both
                                // ends.
                                normN1 = normN2 = barStart.Length;

                            }
                            else
                            {
                                normN1 = normN2 = Ratio * MinValue;
                            }
                        }
                    }
                    else
                    {
                        // Without Bars, only near-zero ends are replaced by the fallback width.
                        // Nonzero ends keep their signed values, which is what makes a sign split
                        // possible.
                        if (MathTools.IsZero(normN1, 1e-9)) normN1 = Ratio * MinValue;
                        if (MathTools.IsZero(normN2, 1e-9)) normN2 = Ratio * MinValue;
                    }


                    // Each line holds its start, its end, the value used to pick the colour, and
                    // the pen width. Each polygon holds its outline and its colour value.
                    var lines = new List<Tuple<Point, Point, float, double>>();

                    var rects = new List<Tuple<Polygon2D, float>>();


                    // Lines are used when IsVisible is set or when both ends have the same width.
                    // Otherwise a filled strip or triangles are built.
                    if (IsVisible || MathTools.Equals(normN1, normN2, 1e-10))
                    {
                        // A sign sum of zero means the ends have opposite signs, or both are zero.
                        // The zero case returns below because koef would be zero.
                        if ((Math.Sign(normN1) + Math.Sign(normN2)) == 0)
                        {
                            double koef = Math.Abs(normN1) + Math.Abs(normN2);
                            if (!MathTools.IsZero(koef, 1e-9))
                            {
                                // Linear interpolation of the zero crossing. For normN1 = 2 and
                                // normN2 = -6, koef = 2 / 8 = 0.25, so the midpoint lies a quarter
                                // of the way from p1.
                                koef = Math.Abs(normN1) / koef;
                            }
                            else
                            {
                                return;
                            }
                            // The midpoint is built from untransformed p1 first, and only then are
                            // all three points transformed, so they stay consistent.
                            Point midPoint = p1 + ((diff * diffLength) * koef);
                            if (!Transform.IsIdentity)
                            {
                                midPoint = Transform.Transform(midPoint);
                                p1 = Transform.Transform(p1);
                                p2 = Transform.Transform(p2);
                            }

                            // Each half is coloured by its own end value, or by the ColorIndex
                            // column of that end when ColorIndex is set.
                            var normN = dPos1;
                            if (ColorIndex > -1)
                            {
                                normN = barAndElement.Item2.ResultList.FirstOrDefault()?.ResultList[ColorIndex] ?? 0;
                            }
                            lines.Add(new Tuple<Point, Point, float, double>(p1, midPoint, normN, Math.Abs(normN1)));
                            normN = dPos2;
                            if (ColorIndex > -1)
                            {
                                normN = barAndElement.Item2.ResultList.LastOrDefault()?.ResultList[ColorIndex] ?? 0;
                            }
                            // Both halves use the width of the first end, so the pen keeps the
                            // same thickness across the split.
                            lines.Add(new Tuple<Point, Point, float, double>(midPoint, p2, normN, Math.Abs(normN1)));

                        }
                        else
                        {
                            if (!Transform.IsIdentity)
                            {
                                p1 = Transform.Transform(p1);
                                p2 = Transform.Transform(p2);
                            }
                            // Without a sign change, a single line spans the bar, coloured by the
                            // average value.
                            lines.Add(new Tuple<Point, Point, float, double>(p1, p2, averageValue, Math.Abs(normN1)));
                        }
                    }
                    else
                    {
                        // The four corners sit half a width on each side of the axis at each end.
                        // A negative width swaps which side a corner lands on.
                        Point point1 = p1 + ((perpendicularVector * normN1) * 0.5);
                        Point point2 = p1 - ((perpendicularVector * normN1) * 0.5);
                        Point point3 = p2 + ((perpendicularVector * normN2) * 0.5);
                        Point point4 = p2 - ((perpendicularVector * normN2) * 0.5);

                        if (!Transform.IsIdentity)
                        {
                            point1 = Transform.Transform(point1);
                            point2 = Transform.Transform(point2);
                            point3 = Transform.Transform(point3);
                            point4 = Transform.Transform(point4);
                        }
                        if (Math.Sign(normN1) + Math.Sign(normN2) == 0)
                        {
                            double koef = Math.Abs(normN1) + Math.Abs(normN2);
                            if (!MathTools.IsZero(koef, 1e-9))
                            {
                                koef = Math.Abs(normN1) / koef;
                            }
                            else
                            {
                                return;
                            }
                            // The midpoint is computed from untransformed p1 even though the
                            // corners were already transformed, and only then is it transformed
                            // itself.
                            Point midPoint = p1 + ((diff * diffLength) * koef);
                            if (!Transform.IsIdentity)
                            {
                                midPoint = Transform.Transform(midPoint);
                            }

                            var normN = dPos1;
                            if (ColorIndex > -1)
                            {
                                normN = barAndElement.Item2.ResultList.FirstOrDefault().ResultList[ColorIndex];
                            }
                            // Each triangle joins one end's two corners to the zero crossing. The
                            // first point is repeated to close the outline.
                            CI.Geometry2D.Polygon2D pol = new CI.Geometry2D.Polygon2D();
                            pol.Add(point2);
                            pol.Add(point1);
                            pol.Add(midPoint);
                            pol.Add(point2);
                            rects.Add(new Tuple<Polygon2D, float>(pol, normN));

                            normN = dPos2;
                            if (ColorIndex > -1)
                            {
                                normN = barAndElement.Item2.ResultList.LastOrDefault().ResultList[ColorIndex];
                            }
                            CI.Geometry2D.Polygon2D pol1 = new CI.Geometry2D.Polygon2D();
                            pol1.Add(point3);
                            pol1.Add(point4);
                            pol1.Add(midPoint);
                            pol1.Add(point3);
                            rects.Add(new Tuple<Polygon2D, float>(pol1, normN));
                        }
                        else
                        {
                            // Without a sign change, the whole strip is one quadrilateral,
                            // coloured by the average of ReadSecondValue when ColorIndex is set.
                            var averageInnerValue = averageValue;
                            if (ColorIndex > -1)
                            {
                                averageInnerValue = (float)barAndElement.Item2.ResultList.Average(ReadSecondValue);
                            }

                            CI.Geometry2D.Polygon2D pol = new CI.Geometry2D.Polygon2D();
                            pol.Add(point2);
                            pol.Add(point1);
                            pol.Add(point3);
                            pol.Add(point4);
                            pol.Add(point2);
                            rects.Add(new Tuple<Polygon2D, float>(pol, averageInnerValue));
                        }
                    }


                    // These are the default brush and pen, used as they are when no palette is
                    // active.
                    Tuple<Scene2D.Brush, Scene2D.Pen> brushPen = BrushPenPair;
                    Scene2D.Pen pen = BrushPenPair.Item2;
                    foreach (Tuple<Point, Point, float, double> line in lines)
                    {
                        IsobandContext context = new IsobandContext();
                        context.BandLevel = line.Item3;
                        bool lineIsAdded = true;
                        // With a palette, a line is drawn only if its value falls in some isoband.
                        // Otherwise lineIsAdded stays false and the line is skipped.
                        if (Palette != TenzorPallete.None)
                        {
                            lineIsAdded = false;
                            lock (SourceObject)
                            {
                                Isoband strategy = Isobands.Isobands.Find(context.IsInBand);
                                if (strategy != null)
                                {
                                    lineIsAdded = true;
                                    // Pens are cached per isoband and width, so bars that share a
                                    // band and thickness reuse one pen. Flat caps keep the line
                                    // from reaching past its end points.
                                    if (!PenByElement.TryGetValue(new BandLevelKey(strategy, line.Item4), out pen))
                                    {
                                        pen = new Scene2D.Pen(strategy.Fill, line.Item4);
                                        pen.LineCap = PenLineCap.Flat;
                                        PenByElement.Add(new BandLevelKey(strategy, line.Item4), pen);
                                    }
                                }
                            }
                        }
                        if (lineIsAdded)
                        {
                            lock (Tag)
                            {
                                // The same line is added to every scene registered for this
                                // element.
                                foreach (Scene2D v in ScenesByElement[barAndElement.Item2.Element])
                                {
                                    ISceneItem liner2D = CI.GiCL2D.ScenceItem.Line2D(v, line.Item1, line.Item2, pen, null);
                                }
                            }
                        }
                    }
                    // A single polyline variable is passed by ref and reused for every polygon.
                    IPolyLine2D polyline = null;
                    foreach (Tuple<Polygon2D, float> rect in rects)
                    {
                        GeomOperation.ConvertPolygonToPolyline(rect.Item1, ref polyline);
                        CI.GiCL2D.Path2D path2D = CI.GiCL2D.Path2D.Polyline(polyline.GetPolyLine(), false);

                        bool simpleMeshIsAdded = true;

                        // Polygons follow the same band lookup, but they use IsWithinBand and are
                        // cached per isoband alone, with a zero-width pen so only the fill shows.
                        if (Palette != TenzorPallete.None)
                        {
                            LevelBandCheckFilter filter = new LevelBandCheckFilter();
                            simpleMeshIsAdded = false;
                            filter.BandLevel = rect.Item2;
                            lock (SourceObject)
                            {
                                Isoband strategy = Isobands.Isobands.Find(filter.IsWithinBand);
                                if (strategy != null)
                                {
                                    simpleMeshIsAdded = true;
                                    if (!BrushPenByIsoband.TryGetValue(strategy, out brushPen))
                                    {
                                        brushPen = Tuple.Create(new Scene2D.Brush(strategy.Fill), new Scene2D.Pen(strategy.Fill, 0d));
                                        BrushPenByIsoband.Add(strategy, brushPen);
                                    }
                                }
                            }
                        }
                        if (simpleMeshIsAdded)
                        {
                            lock (Tag)
                            {
                                // Each filled path is added to every scene of the element, using
                                // the cached or default brush and pen.
                                foreach (Scene2D v in ScenesByElement[barAndElement.Item2.Element])
                                {
                                    ISceneItem rect2D = CI.GiCL2D.ScenceItem.Path2D(v, path2D, brushPen.Item2, brushPen.Item1, null);
                                }
                            }
                        }

                    }

                }
            }
        }
    }
}
