/*
 * Helpers for the stress-strain cut presenter that turn a straight line, given by a start and an
 * end point, into drawable geometry. The X of that line is treated as strain and its Y as
 * position. CreateSectionRegion samples the line and maps the non-positive part through the
 * component's material into a closed stress outline. TryComputeCrossPoint finds where the line
 * reaches the component's lower bound. SplitRegion cuts a region and orders the pieces by the
 * line's direction. GetCutPoints adds the zero-strain crossing between two extreme points. The
 * remaining members pick colours by setup, build a pen sample, read a utilization, and hold a
 * shared cache of delegate fields and type tests.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using CI.Geometry2D;
using CI.Mathematics;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// Builds the outline slice by slice, so its points follow the material curve only at the
        /// 100 sample heights. It returns null when no slice is at or below zero strain, or when
        /// start.Y equals end.Y: step is then zero, the loop never runs and the divisions by the
        /// height are never reached.
        /// </summary>
        private static IRegion2D CreateSectionRegion(double scale, Point start, 
                    Point end, ISectCompModel component)
        {
            IRegion2D region = null;

            int stepCount = 100;
            double step = (end.Y - start.Y) / stepCount;
            // The tolerance keeps the slice at offset equal to the full height from running, despite
            // rounding in the repeated additions of step.
            for (double offset = 0; Mathematics.LT(offset,
                                            end.Y - start.Y, 1e-10);
                    offset += step)
            {
                // Linear interpolation of X along the height. For example, with start (-0.002, 0)
                // and end (0.001, 0.3) the slope is 0.01, so at offset 0.1 strainBottom is -0.001.
                double strainBottom = (end.X - start.X) / (end.Y -
                                                    start.Y) * offset + start.X;
                double strainTop = (end.X - start.X) / (end.Y -
                                                    start.Y) * (offset + step) +
                                                    start.X;
                // Case where both ends of the slice are at or below zero: the stress curve is
                // traced between them. When the region is still empty, a segment from the zero
                // axis to the first stress is added first, so the outline begins on the axis.
                if (Mathematics.LE(strainBottom, 0.0, 1e-10))
                {
                    if (Mathematics.LE(strainTop, 0.0, 1e-10))
                    {
                        double stressBottom = component.Material.GetStress(strainBottom);
                        double stressTop = component.Material.GetStress(strainTop);
                        if (region == null)
                        {
                            GeomOperation.AddSegment(new Point(0, offset + start.Y),
                                new Point(scale * stressBottom, offset + start.Y), ref region);
                        }
                        GeomOperation.AddSegment(new Point(scale * stressBottom, offset + start.Y),
                            new Point(scale * stressTop, offset + step + start.Y), ref region);
                        continue;
                    }
                }

                // Here only the bottom end is non-positive, so the curve returns to the axis
                // inside this slice. For the example line, the slice at offset 0.198 has strains
                // -0.00002 and 0.00001, so zeroOffset = 0.198 + 0.00002 / 0.00003 * 0.003 = 0.2.
                if (Mathematics.LE(strainBottom, 0.0, 1e-10))
                {
                    double stress = component.Material.GetStress(strainBottom);
                    double zeroOffset = offset + Math.Abs(strainBottom) /
                                                                Math.Abs(strainTop - strainBottom) * step;
                    GeomOperation.AddSegment(new Point(scale * stress, offset + start.Y),
                        new Point(0, zeroOffset + start.Y), ref region);
                    continue;
                }

                // Mirror case in which compression starts inside the slice: the segment runs from
                // the axis at the zero crossing up to the stress at the slice's top.
                if (Mathematics.LE(strainTop, 0.0, 1e-10))
                {
                    double stress = component.Material.GetStress(strainTop);
                    double zeroOffset = offset + Math.Abs(strainBottom) /
                                                                Math.Abs(strainTop - strainBottom) * step;
                    GeomOperation.AddSegment(new Point(0, zeroOffset + start.Y),
                        new Point(scale * stress, offset + step + start.Y), ref region);
                    continue;
                }
            }
            if (region == null)
                return null;
            // When the last end point's X differs from the start point's X by more than 1e-6, a
            // segment to (0, end.Y) is added before Close. This happens when compression reaches
            // the top of the line.
            IdaComPoint2D firstPoint = region.Outline.StartPoint;
            if (Mathematics.NOTEQ(firstPoint.X, region.Outline.Segments[region.Outline.Segments.Count - 1].EndPoint.X,
                                                                                                                        1e-6))
            {
                GeomOperation.AddSegment((Point)region.Outline.Segments[region.Outline.Segments.Count - 1].EndPoint,
                    new Point(0, end.Y), ref region);
            }
            region.Outline.Close();

            return region;
        }

        /// <summary>
        /// Returns false when the lower value from GetMinMaxYZ is positive, when both X values
        /// exceed it, or when X does not grow from start to end. For example, start (-0.003, 0),
        /// end (0.002, 0.5) and min -0.002 give crossY = 0.001 / 0.005 * 0.5 = 0.1.
        /// </summary>
        private static bool TryComputeCrossPoint(Point start, Point end,
                ISectCompModel component, out Point crossPoint)
        {
            crossPoint = new Point();
            double min = 1.0;
            double max = 1.0;
            // The initial values of 1.0 are replaced by the out arguments.
            component.GetMinMaxYZ(out min, out max);
            if (min > 0)
                return false;

            if (Mathematics.GT(start.X, min, 1e-10))
            {
                if (Mathematics.GT(end.X, min, 1e-10))
                    return false;
            }

            double deltaX = end.X - start.X;
            if (Mathematics.LE(deltaX, 1e-9))
                return false;

            double crossY = (min - start.X) / deltaX *
                            (end.Y - start.Y) + start.Y;

            crossPoint = new Point(min, crossY);
            return true;
        }

        /// <summary>
        /// Splits the region along the line through point in direction. When start.X is at most
        /// end.X, firstParts receives the splitter's left side; otherwise the sides are swapped.
        /// Callers therefore get a consistent order whichever way the line runs.
        /// </summary>
        private static void SplitRegion(IRegion2D region, Point point, 
                Vector direction, Point start, Point end,
                out IRegion2D[] firstParts, out IRegion2D[] secondParts)
        {
            Region2DSplitter splitter = new Region2DSplitter();
            splitter.Split(region, point, direction);

            firstParts = (Mathematics.LE(start.X, end.X, 1e-10)) ?
                                                                            splitter.GetLeft() : splitter.GetRight();
            secondParts = (Mathematics.LE(start.X, end.X, 1e-10)) ?
                                                    splitter.GetRight() : splitter.GetLeft();
        }

        /// <summary>
        /// When creation layers are off, the given colour is ignored in favour of the preview
        /// colour.
        /// </summary>
        private static Color ResolveColorOrDefault(SetupPresenter setup, Color color)
        {
            if (!setup.UseCreationLayers)
                return Visual2DSettings.PreviewColor;
            return color;
        }

        /// <summary>
        /// When creation layers are off, the given colour is ignored in favour of the selection
        /// colour.
        /// </summary>
        private static Color PickColor(SetupPresenter setup, Color color)
        {
            if (!setup.UseCreationLayers)
                return Visual2DSettings.SelectionColor;
            return color;
        }

        /// <summary>
        /// Same rule as PickColor, applied to the alternate colour.
        /// </summary>
        private static Color PickAlternateColor(SetupPresenter setup, Color alternateColor)
        {
            if (!setup.UseCreationLayers)
                return Visual2DSettings.SelectionColor;
            return alternateColor;
        }

        /// <summary>
        /// Returns two or three points. A third point, where the segment between the extremes
        /// crosses X = 0, is inserted in the middle only if its Y lies strictly between the two
        /// extremes. For example, (-0.002, 0) and (0.001, 0.3) give (0, 0.2) as the middle point.
        /// </summary>
        private static Point[] GetCutPoints(ISectCompModel component, PlaneDeformation deformation)
        {

            double angle = Math.Atan(deformation.Kz);
            Matrix rotation = new Matrix();
            rotation.Rotate(-angle * 180 / Math.PI);
            var lastPoint = new Point();
            var firstPoint = new Point();
            ComputePolygonExtremes(component, deformation,
                                                                                            angle, out firstPoint, out lastPoint);

            Point crossPoint = new Point();
            var intersection = GeomOperation.IntersectsWith(
                    new Point(0d, firstPoint.Y), new Vector(0d, 1d), firstPoint,
                                lastPoint - firstPoint, ref crossPoint, 1e-12);
            // No intersection and parallel lines both fall through to the two-point result.
            if (intersection != IntersectionInfo.NoIntersection)
            {
                if (intersection != IntersectionInfo.Parallel)
                {
                    if (Mathematics.LT(crossPoint.Y, lastPoint.Y, 1e-10))
                    {
                        if (Mathematics.GT(crossPoint.Y, firstPoint.Y, 1e-10))
                        {
                            return new Point[] { firstPoint, crossPoint, lastPoint };
                        }
                    }
                }
            }
            return new Point[] { firstPoint, lastPoint };
        }

        /// <summary>
        /// Draws a unit-length line from the origin to (1, 0) and puts an arrow at its end. The
        /// arrow pen's width is divided by arrowScale, the same factor passed to AddArrow.
        /// </summary>
        private static Scene2D CreatePenSample(Scene2D.Pen pen, object tag = null)
        {
            double arrowScale = 0.3;
            var arrowPen = new Scene2D.Pen(pen.StrokeBrush, pen.Width /
                                                                                                        arrowScale);
            var arrow = Scene2D.CreateArrow(1, 0, arrowPen, tag);
            var sample = new Scene2D();
            sample.AddArrow(arrow, arrowScale, 0, new Point(1, 0), "", null, "");
            var line = sample.AddLine(new Point(), new Point(1, 0), pen, tag);
            return sample;
        }

        /// <summary>
        /// Yields the combination utilization. It yields 0 when the result is null, is not an
        /// IResOneCombiBase, or has no utilization value.
        /// </summary>
        private static double GetCombiRatio(IResultCheckBase result)
        {
            if (result != null)
            {
                var combiResult = result as IResOneCombiBase;
                if (combiResult != null)
                {
                    double? utilization = combiResult.Utilization;
                    if (utilization.HasValue)
                        return combiResult.Utilization.Value;
                }
            }
            return 0;
        }

        [Serializable]
        internal sealed partial class PredicateCache
        {
            public static Func<ISectCompModel, bool> SectionFilter01;
            public static Func<ISectCompModel, bool> SectionFilter02;
            public static Func<ISectCompModel, bool> SectionFilter03;
            public static Func<ISectCompModel, bool> SectionFilter04;
            public static Func<ISectCompModel, bool> SectionFilter05;
            public static Func<ISectCompModel, bool> SectionFilter06;
            public static Func<ISectCompModel, bool> SectionFilter07;
            public static Func<ISectCompModel, bool> SectionFilter08;
            public static Func<ISectCompModel, bool> SectionFilter09;
            public static Func<ISectCompModel, bool> SectionFilter10;
            public static Func<ISectCompModel, bool> SectionFilter11;
            public static Func<ISectCompModel, bool> SectionFilter12;
            public static Func<ISectCompModel, bool> SectionFilter13;
            public static Func<ISectCompModel, bool> SectionFilter14;
            public static Func<ISectCompModel, bool> SectionFilter15;
            public static Func<ISectCompModel, bool> SectionFilter16;
            public static Func<ISectCompModel, bool> SectionFilter17;
            public static Func<IResOneCombiBase, double> ResultMeasure;
            public static Func<ISectCompModel, bool> SectionFilter18;
            public static Func<ISectCompModel, bool> SectionFilter19;
            public static Func<ISectCompModel, bool> SectionFilter20;
            public static Func<ISectCompModel, bool> SectionFilter21;
            public static Func<ISectCompModel, bool> SectionFilter22;
            public static Func<ISectCompModel, bool> SectionFilter23;
            public static Func<ISectCompModel, bool> SectionFilter24;
            public static Func<ISectCompModel, bool> SectionFilter25;
            public static Func<ISectCompModel, bool> SectionFilter26;
            public static Func<Point, bool> PointFilter01;
            public static Func<Point, double> PointMeasure01;
            public static Func<Point, bool> PointFilter02;
            public static Func<Point, double> PointMeasure02;
            public static Func<Point, double> PointMeasure03;
            public static Func<Point, bool> PointFilter03;
            public static Func<Point, bool> PointFilter04;
            public static Func<Point, bool> PointFilter05;
            public static Func<Point, bool> PointFilter06;
            public static Func<Point, bool> PointFilter07;
            public static Func<Point, bool> PointFilter08;
            public static Func<ISectCompModel, bool> SectionFilter27;
            public static Func<ISectCompModel, bool> SectionFilter28;
            public static Func<ISectCompModel, bool> SectionFilter29;
            public static Func<ISectCompModel, bool> SectionFilter30;
            public static Func<ISectCompModel, bool> SectionFilter31;
            public static readonly PredicateCache Shared = new PredicateCache();

            public PredicateCache()
            {
            }

            internal bool IsPolygonComponent(ISectCompModel model)
            {
                return model is ModelPolygonComponent;
            }

            internal bool IsPolygonSection(ISectCompModel model)
            {
                return model is ModelPolygonComponent;
            }

            internal bool IsPolygonModel(ISectCompModel model)
            {
                return model is ModelPolygonComponent;
            }
        }
    }
}
