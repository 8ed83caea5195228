/*
 * Static helpers that turn dimension requests from the cross-section presenters into Scene2D
 * dimension entities, reading offsets, text height and unit display from a
 * DimensionPresenterSetup. Most methods repeat the same preparation: pick the offset (the fixed
 * DistDimLines, or 8% of maxDimension when automatic spacing is on), flip the sign of the text
 * height when a fixed height is requested, move the points by the offset, and build a DimPattern
 * through GetDimPattern. Point-array overloads first run GetDimPoints to drop near-duplicate
 * points, then choose between collected and separated dimension chains. The text-label overloads
 * draw into a private Scene2D and insert it as a block so the dimension value can be replaced by a
 * prefix.
 */
using CI.Common.UnitConverters;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using static CI.SceneDrw2D.Scene2D;
using Pen = CI.SceneDrw2D.Scene2D.Pen;

namespace GALVENO.UI.Presentation2D
{
    /// <summary>
    /// Helper methods for drawing dimensions
    /// </summary>
    public static class DimensionPresenterHelpers
    {

        /// <summary>
        /// Multiplier for automatic dimension spacing: with DistDimLinesAuto set and maxDimension =
        /// 500, the offset becomes 0.08 * 500 = 40 instead of DistDimLines.
        /// </summary>
        private const double AutomaticDimensionDistanceFactor = 0.08;

        /// <summary>
        /// AddDimGeneral
        /// </summary>
        /// <param name="scene">scene</param>
        /// <param name="begin">begin</param>
        /// <param name="end">end</param>
        /// <param name="distDim">distDim</param>
        /// <param name="textHigh">textHigh</param>
        /// <param name="dimensionPresenterSetup">dimensionPresenterSetup</param>
        /// <param name="up">up</param>
        /// <param name="align">align</param>
        /// <param name="patt">patt</param>
        /// <param name="tag">tag</param>
        public static void AddDimGeneral(Scene2D scene, Point begin, Point end, double distDim, double textHigh, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, bool up, DimAlign align, DimPattern patt = null, object tag = null)
        {
            double correction = 0.00001;
            // Point equality is exact, so only exactly coincident ends are skipped; points a hair
            // apart still produce a dimension.
            if (begin == end)
            {
                return;
            }

            // The side of the dimension line is carried only by the sign of the offset: up passes
            // +distDim and false passes -distDim. A tag is forwarded only when it is non-null and
            // not a CssComponent; otherwise the scene receives null.
            scene.AddDimGeneral(new Point(begin.X.Correct(correction), begin.Y.Correct(correction)), new Point(end.X.Correct(correction), end.Y.Correct(correction)), up ? distDim : -distDim, textHigh, align, patt, (tag == null || tag is CssComponent) ? null : tag);
        }

        /// <summary>
        /// AddDimGeneral
        /// </summary>
        /// <param name="scene">scene</param>
        /// <param name="begin">begin</param>
        /// <param name="end">end</param>
        /// <param name="dimensionPresenterSetup">dimensionPresenterSetup</param>
        /// <param name="up">up</param>
        /// <param name="align">align</param>
        /// <param name="patt">patt</param>
        /// <param name="tag">tag</param>
        public static void AddDimGeneral(Scene2D scene, Point begin, Point end, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, bool up, DimAlign align, DimPattern patt = null, object tag = null)
        {
            double correction = 0.00001;
            if (begin == end)
            {
                return;
            }

            // Unlike the other overloads, this one always uses DistDimLines and ignores
            // DistDimLinesAuto, because it takes no maxDimension.
            double distDim = dimensionPresenterSetup.DistDimLines;
            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            // The setup flag reaches the scene only through the sign of textHigh: a fixed height
            // is sent as a negative value, e.g. 2.5 becomes -2.5.
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            scene.AddDimGeneral(new Point(begin.X.Correct(correction), begin.Y.Correct(correction)), new Point(end.X.Correct(correction), end.Y.Correct(correction)), up ? distDim : -distDim, textHigh, align, patt, (tag == null || tag is CssComponent) ? null : tag);
        }

        /// <summary>
        /// AddDimH
        /// </summary>
        /// <param name="pointA">pointA</param>
        /// <param name="pointB">pointB</param>
        /// <param name="up">up</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        /// <param name="maxDimension">maxDim</param>
        /// <param name="textAlign">textAlign</param>
        public static void AddDimH(Point pointA, Point pointB, bool up, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null, double maxDimension = 0d, DimAlign textAlign = DimAlign.None)
        {
            // The offset is automatic only when DistDimLinesAuto is set and maxDimension exceeds
            // 1e-8, so the default maxDimension of 0 always keeps DistDimLines.
            double deltaY = dimensionPresenterSetup.DistDimLines;
            if (dimensionPresenterSetup.DistDimLinesAuto && maxDimension > 1e-8)
            {
                deltaY = AutomaticDimensionDistanceFactor * maxDimension;
            }

            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // Point is a struct, so both shifts change only the local copies; the caller's points
            // keep their coordinates.
            pointA.Y += up ? deltaY : -deltaY;
            pointB.Y += up ? deltaY : -deltaY;
            // This overload is the only horizontal one that passes StructLengthUnit into
            // GetDimPattern, so its value and suffix follow the structure or section length unit
            // as configured; the others always use the section unit.
            scene.AddDimHorizontal(pointA, pointB, up ? deltaY : -deltaY, textHigh, textAlign, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol, structLengthUnit: dimensionPresenterSetup.StructLengthUnit), (tag == null || tag is CssComponent) ? null : tag, true);
        }

        /// <summary>
        /// AddDimH
        /// </summary>
        /// <param name="pointA">pointA</param>
        /// <param name="pointB">pointB</param>
        /// <param name="up">up</param>
        /// <param name="text">text</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        public static void AddDimH(Point pointA, Point pointB, bool up, string text, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null)
        {
            // The offset is twice DistDimLines with a negative sign, so up = true moves the points
            // by -2 * DistDimLines in Y, opposite to the other AddDimH overloads; e.g.
            // DistDimLines = 10 gives a shift of -20.
            double deltaY = -dimensionPresenterSetup.DistDimLines * 2;
            // Text height is always negative here, whatever FixedTextHeightForDimension says.
            double textHigh = -dimensionPresenterSetup.DimensionTextHeight;
            pointA.Y += up ? deltaY : -deltaY;
            pointB.Y += up ? deltaY : -deltaY;
            // The dimension is built in a separate scene so its value display can be switched off
            // and a prefix set on the returned DimLinear before it is added to the target scene.
            Scene2D scene1 = new Scene2D();
            DimLinear dim = (DimLinear)scene1.AddDimHorizontal(pointA, pointB, up ? deltaY : -deltaY, textHigh, DimAlign.None, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol, null, false), (tag == null || tag is CssComponent) ? null : tag, true);
            // With the value hidden and the prefix set to text, the dimension shows only the
            // caller's label instead of the measured length.
            dim.PresentValue = false;
            dim.Prefix = text;
            // The private scene is added to the target scene as a block insert, carrying the same
            // filtered tag as the dimension itself.
            scene.AddBlockInsert(scene1, 1, 0, new Point(), string.Empty, (tag == null || tag is CssComponent) ? null : tag);
        }

        /// <summary>
        /// AddDimH
        /// </summary>
        /// <param name="points">points</param>
        /// <param name="up">up</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        /// <param name="maxDimension">maxDim</param>
        public static void AddDimH(Point[] points, bool up, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null, double maxDimension = 0d)
        {
            // GetDimPoints returns a new array when more than two points are given and the same
            // array otherwise, so a two-point input is passed on and later shifted in place.
            Point[] dimensionPoints = GetDimPoints(points);

            // After near-duplicates are removed, three or more points become one collected chain
            // (Together); two points become a separated dimension. If fewer than two remain, the
            // called overload draws nothing.
            if (dimensionPoints.Count() > 2)
            {
                AddDimH(dimensionPoints, up, scene, dimensionPresenterSetup, DimCollectionType.Together, (tag == null || tag is CssComponent) ? null : tag, maxDimension);
            }
            else
            {
                AddDimH(dimensionPoints, up, scene, dimensionPresenterSetup, DimCollectionType.Separated, (tag == null || tag is CssComponent) ? null : tag, maxDimension);
            }
        }

        /// <summary>
        /// AddDimH
        /// </summary>
        /// <param name="points">points</param>
        /// <param name="up">up</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="collectType">collectType</param>
        /// <param name="tag">tag</param>
        /// <param name="maxDimension">maxDim</param>
        public static void AddDimH(Point[] points, bool up, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, DimCollectionType collectType, object tag = null, double maxDimension = 0d)
        {
            // Fewer than two points cannot span a dimension, so nothing is drawn.
            if (points.Length < 2)
            {
                return;
            }

            double deltaY = dimensionPresenterSetup.DistDimLines;
            if (dimensionPresenterSetup.DistDimLinesAuto && maxDimension > 1e-8)
            {
                deltaY = AutomaticDimensionDistanceFactor * maxDimension;
            }

            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // The elements of the passed array are shifted in place, so the caller's array holds
            // the offset coordinates after the call.
            for (int i = 0; i < points.Count(); i++)
            {
                points[i].Y += up ? deltaY : -deltaY;
            }

            // All points go to a single AddDimHorizontal call; collectType decides whether they
            // form one chain or separate dimensions. The pattern always uses the section length
            // unit.
            scene.AddDimHorizontal(points, up ? deltaY : -deltaY, textHigh, collectType, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol), false, (tag == null || tag is CssComponent) ? null : tag);
        }

        /// <summary>
        /// AddDimMultiLevel
        /// </summary>
        /// <param name="scene">scene</param>
        /// <param name="points">points</param>
        /// <param name="basePoint">basePoint</param>
        /// <param name="angle">angle</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="maxDimension">maxDim</param>
        /// <param name="dimPen">dimPen</param>
        public static void AddDimMultiLevel(Scene2D scene, Point[][] points, Point basePoint, double angle, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, double maxDimension, Pen dimPen = null)
        {
            // The offset follows the same rule as the other helpers: DistDimLines, or 0.08 *
            // maxDimension when automatic spacing is on and maxDimension is above 1e-8.
            double dimOffset = dimensionPresenterSetup.DistDimLines;
            if (dimensionPresenterSetup.DistDimLinesAuto && maxDimension > 1e-8)
            {
                dimOffset = AutomaticDimensionDistanceFactor * maxDimension;
            }

            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // This overload passes null for the tag and for both text and extra-point arrays, so
            // every segment is labelled with its measured value.
            scene.AddDimMultiLevel(points, basePoint, dimOffset, angle, textHigh, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol, dimPen, false), null, null, null, true);
        }

        /// <summary>
        /// Adds dimension multi level in cross-section
        /// </summary>
        /// <param name="points">Points</param>
        /// <param name="begPoint">Beg point</param>
        /// <param name="angle">Angle</param>
        /// <param name="scene">Drawing scene</param>
        /// <param name="dimensionPresenterSetup">Dimension presenter setup</param>
        /// <param name="tag">Tag</param>
        /// <param name="maxDimension">Max dimension</param>
        /// <param name="dimPen">Dimension pen</param>
        /// <param name="collectValues">True for summing dimensions in same direction</param>
        public static void AddDimMultiLevel(Point[][] points, Point begPoint, double angle, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null, double maxDimension = 0d, Pen dimPen = null, bool collectValues = false)
        {
            // A null outer array draws nothing; the inner chains are not checked for null here.
            if (points == null)
            {
                return;
            }

            // For horizontal chains (angle 0) the base point is moved so its Y is no greater than
            // the scene's Bounds.Top. For angle 270 its X is limited to Bounds.Left. Any other
            // angle keeps begPoint as given.
            if (angle.IsZero(1e-9))
            {
                begPoint.Y = Math.Min(scene.Bounds.Top, begPoint.Y);
            }
            else if (angle.IsEqual(270, 1e-10))
            {
                begPoint.X = Math.Min(scene.Bounds.Left, begPoint.X);
            }

            double dimOffset = dimensionPresenterSetup.DistDimLines;
            if (dimensionPresenterSetup.DistDimLinesAuto && maxDimension > 1e-8)
            {
                dimOffset = AutomaticDimensionDistanceFactor * maxDimension;
            }

            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // GetDimPattern builds a new pattern on each call, so setting TypeLeader here affects
            // only dimensions drawn by this call.
            DimPattern dimPattern = DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol, dimPen, dimensionPresenterSetup.StructLengthUnit);
            dimPattern.TypeLeader = DimTypeLeader.OutCircleAndLinkToEnd;
            // With collectValues, runs of equal consecutive segments in each chain are merged into
            // one labelled dimension such as "3x100", and the skipped inner points are collected
            // separately.
            if (collectValues)
            {
                Point[][] ppt1 = new Point[points.Length][];
                string[][] text = new string[points.Length][];
                Point[][] pt2Collection = new Point[points.Length][];
                // Set once any chain in any row has at least one merged run; it decides which
                // scene call is made after the loop.
                bool onePoint = false;
                for (int j = 0; j < points.Length; j++)
                {
                    Point[] pt = points[j];
                    // Each chain's kept points start with its first point; for chains of three or
                    // more points, moreDimPoints collects the inner points of merged runs and
                    // dimText holds one entry per kept segment.
                    List<Point> normalPoints = new List<Point>() { pt[0] };
                    List<Point> moreDimPoints = new List<Point>();
                    List<string> dimText = new List<string>();
                    // Chains of two points (and single-point chains) skip merging: their first and
                    // last point are kept and the segment gets no custom text.
                    if (pt != null && pt.Count() > 2)
                    {
                        for (int i = 1; i < pt.Count(); i++)
                        {
                            // The loop steps through the chain's segments; the current segment's
                            // length is the reference that following segments must match within
                            // 1e-5.
                            double dim = Funcs2D.Distance(pt[i - 1], pt[i]);
                            string sDim = string.Empty;
                            // The last segment is never the start of a merged run, because there
                            // is no further segment to compare with.
                            if (i < pt.Count() - 1)
                            {
                                int iBegPoint = i;
                                bool repetitive = true;
                                // iBegPoint moves forward while the next segment has the same
                                // length as the first segment of the run, dim, not as the previous
                                // one.
                                while (repetitive)
                                {
                                    repetitive = false;
                                    if (iBegPoint + 1 < pt.Count())
                                    {
                                        double dimNext = Funcs2D.Distance(pt[iBegPoint + 1], pt[iBegPoint]);
                                        if (dim.IsEqual(dimNext, 0.00001))
                                        {
                                            repetitive = true;
                                            iBegPoint++;
                                            continue;
                                        }
                                    }
                                }

                                // Worked example: points at x = 0, 100, 200, 300, 350. With i = 1
                                // (dim = 100), iBegPoint climbs to 3 because segments 2 and 3 are
                                // also 100, and the 50-long segment stops it. The text becomes
                                // "3x" plus the converted 100. Points at x = 100 and 200 go to
                                // moreDimPoints, and i jumps to 3.
                                if (iBegPoint > i)
                                {
                                    // The repeated length is converted with GLConverter when
                                    // StructLengthUnit is set and with PLConverter otherwise,
                                    // matching the converter GetDimPattern assigned for the same
                                    // unit choice.
                                    object convertSign = dimensionPresenterSetup.StructLengthUnit ? new GLConverter().Convert(dim, typeof(double), null, null) : new PLConverter().Convert(dim, typeof(double), null, null);
                                    // The count is the number of merged segments, iBegPoint - i +
                                    // 1; in the example 3 - 1 + 1 = 3.
                                    sDim = string.Format("{0}x{1}", iBegPoint - i + 1, convertSign);
                                    onePoint = true;
                                    for (int dp = i; dp < iBegPoint; dp++)
                                    {
                                        moreDimPoints.Add(pt[dp]);
                                    }
                                }

                                // Jumping i to the run's end means the for loop resumes after the
                                // merged run, so the run's end point is the next kept point.
                                i = iBegPoint;
                            }

                            // In the example the kept points become x = 0, 300, 350 with texts
                            // "3x…" and null. An unmerged segment adds its end point with a null
                            // text, so the scene falls back to the measured value.
                            normalPoints.Add(pt[i]);
                            dimText.Add(string.IsNullOrEmpty(sDim) ? null : sDim);
                        }
                    }
                    else
                    {
                        normalPoints.Add(pt[pt.Count() - 1]);
                        dimText.Add(null);
                    }

                    ppt1[j] = normalPoints.ToArray();
                    text[j] = dimText.ToArray();
                    // A row with no merged runs gets null instead of an empty array in the
                    // extra-point collection.
                    pt2Collection[j] = moreDimPoints.Count > 0 ? moreDimPoints.ToArray() : null;
                }

                if (onePoint)
                {
                    // Only when some merging happened are the reduced point chains sent together
                    // with the per-segment texts and the collected inner points.
                    scene.AddDimMultiLevel(ppt1, begPoint, dimOffset, angle, textHigh, dimPattern, (tag == null || tag is CssComponent) ? null : tag, text, pt2Collection, false);
                }
                else
                {
                    // chceme prezentovat kotu (beze změny textu) do bodu s automaticky/s userem vytazenymi body
                    scene.AddDimMultiLevel(points, begPoint, dimOffset, angle, textHigh, dimPattern, (tag == null || tag is CssComponent) ? null : tag, null, null, true);
                }
            }
            else
            {
                // Without collectValues the chains are drawn unchanged, exactly as in the no-merge
                // branch above.
                scene.AddDimMultiLevel(points, begPoint, dimOffset, angle, textHigh, dimPattern, (tag == null || tag is CssComponent) ? null : tag, null, null, true);
            }
        }

        /// <summary>
        /// AddDimStationing
        /// </summary>
        /// <param name="scene">scene</param>
        /// <param name="points">points</param>
        /// <param name="basePoint">basePoint</param>
        /// <param name="angle">angle</param>
        /// <param name="textAlling">textAlling</param>
        /// <param name="color">color</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        public static void AddDimStationing(Scene2D scene, Point[] points, Point basePoint, double angle, Scene2D.DimAlign textAlling, System.Windows.Media.Color color, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null)
        {
            // Stationing uses a fixed offset of -0.005, not DistDimLines; the setup supplies only
            // the text height here.
            double offset = -0.005;
            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // The pattern is built inline in the given colour with a zero-width pen and a scaled
            // slash symbol. It takes its digit count and scale from the section length unit and
            // formats values with PLConverter.
            DimPattern dimPattern = new DimPattern(new Pen(color, 0d), new FontPattern(string.Empty, color, Scene2D.FontStyle.None)) { Symbol = Scene2D.DimLinearShape.SlashScaled, NumDigit = (short)UnitDataControler.Instance.UnitDataObject(UnitsEnum.PhyLengthSection).Decimals, UnitScale = UnitDataControler.Instance.Convert(UnitsEnum.PhyLengthSection, 1d), ValueConverter = new PLConverter() };
            scene.AddDimStationing(basePoint, angle, points, offset, textHigh, textAlling, dimPattern, null);
        }

        /// <summary>
        /// AddDimV Additional dimension
        /// </summary>
        /// <param name="pointA">pointA</param>
        /// <param name="pointB">pointB</param>
        /// <param name="up">up</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        /// <param name="maxDimension">maxDim</param>
        /// <param name="textAlign">textAlign</param>
        public static void AddDimV(Point pointA, Point pointB, bool up, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null, double maxDimension = 0d, DimAlign textAlign = DimAlign.None)
        {
            // Vertical counterpart of AddDimH: the same offset rule, applied to X instead of Y.
            double deltaX = dimensionPresenterSetup.DistDimLines;
            if (dimensionPresenterSetup.DistDimLinesAuto && maxDimension > 1e-8)
            {
                deltaX = AutomaticDimensionDistanceFactor * maxDimension;
            }

            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // Only local struct copies are shifted; up moves the dimension towards +X.
            pointA.X += up ? deltaX : -deltaX;
            pointB.X += up ? deltaX : -deltaX;
            // Unlike the single-segment horizontal overload, this one always uses the section
            // length unit.
            scene.AddDimVertical(pointA, pointB, up ? deltaX : -deltaX, textHigh, textAlign, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol), (tag == null || tag is CssComponent) ? null : tag, true);
        }

        /// <summary>
        /// AddDimV
        /// </summary>
        /// <param name="pointA">pointA</param>
        /// <param name="pointB">pointB</param>
        /// <param name="up">up</param>
        /// <param name="text">text</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        /// <param name="maxDimension">maxDim</param>
        /// <param name="dimPen">dimPen</param>
        public static void AddDimV(Point pointA, Point pointB, bool up, string text, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null, double maxDimension = 0d, Pen dimPen = null)
        {
            // Unlike the horizontal text overload, this one honours automatic spacing and the
            // fixed-text-height flag, and shifts by a single offset with the usual sign.
            double deltaX = dimensionPresenterSetup.DistDimLines;
            if (dimensionPresenterSetup.DistDimLinesAuto && maxDimension > 1e-8)
            {
                deltaX = AutomaticDimensionDistanceFactor * maxDimension;
            }

            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            pointA.X += up ? deltaX : -deltaX;
            pointB.X += up ? deltaX : -deltaX;
            // The private scene is given the layer name "Dimension lines" before the labelled
            // dimension is drawn into it and inserted as a block.
            Scene2D scene1 = new Scene2D() { LayerName = "Dimension lines" };
            // A custom pen, when given, also sets the text colour through GetDimPattern.
            DimLinear dim = (DimLinear)scene1.AddDimVertical(pointA, pointB, up ? deltaX : -deltaX, textHigh, DimAlign.None, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol, dimPen, false), (tag == null || tag is CssComponent) ? null : tag, true);
            dim.PresentValue = false;
            dim.Prefix = text;
            scene.AddBlockInsert(scene1, 1, 0, new Point(), string.Empty, (tag == null || tag is CssComponent) ? null : tag);
        }

        /// <summary>
        /// AddDimV
        /// </summary>
        /// <param name="points">points</param>
        /// <param name="up">up</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        /// <param name="maxDimension">maxDim</param>
        public static void AddDimV(Point[] points, bool up, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null, double maxDimension = 0d)
        {
            // Duplicate removal works the same as in AddDimH.
            Point[] dimensionPoints = GetDimPoints(points);

            // The Together/Separated choice is made from the original point count, not from the
            // count left after duplicate removal.
            if (points.Count() > 2)
            {
                AddDimVert(dimensionPoints, up, scene, dimensionPresenterSetup, DimCollectionType.Together, (tag == null || tag is CssComponent) ? null : tag, maxDimension);
            }
            else
            {
                AddDimVert(dimensionPoints, up, scene, dimensionPresenterSetup, DimCollectionType.Separated, (tag == null || tag is CssComponent) ? null : tag, maxDimension);
            }
        }

        /// <summary>
        /// AddDimRadius
        /// </summary>
        /// <param name="center">center</param>
        /// <param name="radius">radius</param>
        /// <param name="angle">angle</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="tag">tag</param>
        /// <param name="textAlign">textAlign</param>
        public static void AddDimRadius(Point center, double radius, double angle, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, object tag = null, DimAlign textAlign = DimAlign.None)
        {
            // Text height follows the usual fixed-height sign rule.
            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // The pattern is changed after creation to give the text a white background and a
            // centre-marker symbol; a fresh pattern is built each call, so other dimensions are
            // unaffected.
            DimPattern dimPattern = DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol, null, false);
            dimPattern.Font.BackgroundColor = Colors.White;
            dimPattern.Symbol = DimLinearShape.Center;
            // The tag is passed as given, without the CssComponent filtering the other helpers
            // apply.
            scene.AddDimRadius(new Circle2D(center, radius), angle, textHigh, textAlign, dimPattern, tag);
        }

        /// <summary>
        /// AddDimVert
        /// </summary>
        /// <param name="points">points</param>
        /// <param name="up">up</param>
        /// <param name="scene">scene</param>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="collectType">collectType</param>
        /// <param name="tag">tag</param>
        /// <param name="maxDimension">maxDim</param>
        public static void AddDimVert(Point[] points, bool up, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup, DimCollectionType collectType, object tag = null, double maxDimension = 0d)
        {
            // Fewer than two points cannot form a dimension, so nothing is drawn.
            if (points.Length < 2)
            {
                return;
            }

            double deltaX = dimensionPresenterSetup.DistDimLines;
            if (dimensionPresenterSetup.DistDimLinesAuto && maxDimension > 1e-8)
            {
                deltaX = AutomaticDimensionDistanceFactor * maxDimension;
            }

            double textHigh = dimensionPresenterSetup.DimensionTextHeight;
            if (dimensionPresenterSetup.FixedTextHeightForDimension)
            {
                textHigh *= -1;
            }

            // The passed array's elements are shifted in X in place, so the caller sees the offset
            // points afterwards.
            for (int i = 0; i < points.Count(); i++)
            {
                points[i].X += up ? deltaX : -deltaX;
            }

            scene.AddDimVertical(points, up ? deltaX : -deltaX, textHigh, collectType, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol), false, (tag == null || tag is CssComponent) ? null : tag);
        }

        /// <summary>
        /// DrawCutDimensions
        /// </summary>
        /// <param name="dimensionPresenterSetup">setup for drawing dimensions</param>
        /// <param name="strainCut">strainCut</param>
        /// <param name="dimPoints">dimPoints</param>
        /// <param name="up">up</param>
        public static void DrawCutDimensions(CrossSection.DimensionPresenterSetup dimensionPresenterSetup, Scene2D strainCut, Point[] dimPoints, bool up = false)
        {
            // A null array draws nothing; with fewer than two points the loop below does not run.
            if (dimPoints == null)
            {
                return;
            }

            // Each consecutive pair gets its own dimension, so n points give n - 1 dimensions.
            // Pairs with identical points are skipped inside AddDimGeneral.
            for (int i = 0; i < dimPoints.Count() - 1; i++)
            {
                // The side is inverted, so the default up = false places the cut dimensions on the
                // side AddDimGeneral treats as up.
                DimensionPresenterHelpers.AddDimGeneral(strainCut, dimPoints[i], dimPoints[i + 1], dimensionPresenterSetup, !up, DimAlign.None, DimensionPresenterHelpers.GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol));
            }
        }

        /// <summary>
        /// GetDimPattern
        /// </summary>
        /// <param name="showUnit">showUnit</param>
        /// <param name="dimPen">dimPen</param>
        /// <param name="structLengthUnit">True if structure unit shold be used</param>
        /// <returns>DimPattern</returns>
        public static DimPattern GetDimPattern(bool showUnit, Pen dimPen = null, bool structLengthUnit = false)
        {
            // The flag only picks between the structure and section length units; all pattern
            // setup happens in the UnitsEnum overload.
            return GetDimPattern(structLengthUnit ? UnitsEnum.PhyLengthStruct : UnitsEnum.PhyLengthSection, showUnit, dimPen);
        }

        /// <summary>
        /// GetDimPattern
        /// </summary>
        /// <param name="unitsType">units type<see cref="UnitsEnum"/></param>
        /// <param name="showUnit">showUnit</param>
        /// <param name="dimPen">dimPen</param>
        /// <returns>DimPattern<see cref="DimPattern"/></returns>
        public static DimPattern GetDimPattern(UnitsEnum unitsType, bool showUnit, Pen dimPen = null)
        {
            // Without a pen the default pen and font are used; with a pen, the text colour follows
            // the pen colour. Digits and scale come from the unit settings, and UnitScale is the
            // converted value of 1 in that unit.
            DimPattern dimPattern = new DimPattern(dimPen == null ? Pen.Default : dimPen, dimPen != null ? new FontPattern(string.Empty, dimPen.Color, Scene2D.FontStyle.None) : FontPattern.Default) { NumDigit = (short)UnitDataControler.Instance.UnitDataObject(unitsType).Decimals, UnitScale = UnitDataControler.Instance.Convert(unitsType, 1d) };
            // The converter follows the unit type; any unit other than structure length, section
            // length or angle falls back to PLConverter.
            switch (unitsType)
            {
                case UnitsEnum.PhyLengthStruct:
                    dimPattern.ValueConverter = new GLConverter();
                    break;
                case UnitsEnum.PhyLengthSection:
                    dimPattern.ValueConverter = new PLConverter();
                    break;
                case UnitsEnum.PhyAngle:
                    dimPattern.ValueConverter = new AngleConverter();
                    break;
                default:
                    dimPattern.ValueConverter = new PLConverter();
                    break;
            }

            // The unit sign is attached as a suffix only on request, using the unit currently
            // selected for that type.
            if (showUnit)
            {
                dimPattern.UnitSuffix = UnitDataControler.Instance.UnitDataObject(unitsType).SelectedUnit.Sign;
            }

            return dimPattern;
        }

        /// <summary>
        /// GetDimPoints
        /// </summary>
        /// <param name="points">points</param>
        /// <returns>dimensionPoints</returns>
        public static Point[] GetDimPoints(Point[] points)
        {
            // Only arrays of more than two points are filtered; shorter arrays are returned as the
            // same instance, duplicates included.
            if (points.Count() > 2)
            {
                IList<Point> point = points.ToList();

                // Points are visited from the end down to index 1; each one counts how many list
                // entries lie within 0.0001 of it, itself included.
                for (int i = point.Count() - 1; i > 0; i--)
                {
                    Point actPoint = point.ElementAt(i);
                    int duplicityCount = point.Count(p => p.IsEqualWithTolerance(actPoint, 0.0001));
                    if (duplicityCount > 1)
                    {
                        // Remove deletes the first entry exactly equal to actPoint, which may lie
                        // before index i. For example, (0,0), (10,0), (10,0), (20,0) loses one
                        // (10,0) and ends as three points.
                        point.Remove(actPoint);
                    }
                }

                // A new array is returned, so later in-place shifts do not reach the caller's
                // array.
                return point.ToArray();
            }

            return points;
        }
    }
}
