/*
 * Turns sampled stress or strain diagram points into closed shapes for a section cut drawing.
 * DrawHatchedCurve trims and closes a point list against the X=0 axis, scales X by strScale and
 * displays the closed path, either outlined or filled according to the hatch type.
 * BuildSectionRegion builds a region between the axis and the values that sectZ times
 * polygon.Strains.EpsyTop gives along the segment point1–point2. It returns null when the segment
 * has no part of the sign it draws. The two methods share no state.
 */
using CI.Common;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// Modifies pathPointArray in place: duplicates and surplus axis points are removed and
        /// closing axis points are inserted, so the caller's list changes. Nothing is drawn when
        /// the list is null, has fewer than two points, or has every point on X=0.
        /// </summary>
        private static void DrawHatchedCurve(IList<Point> pathPointArray, double strScale, Scene2D scene, Scene2D.Pen pen, 
            Scene2D.HatchingBrush hatchingBrush, Scene2D.Brush brush, HatchType hatchType)
        {
            if (pathPointArray == null)
            {
                return;
            }
            if (pathPointArray.Count <= 1)
            {
                return;
            }
            if (pathPointArray.Any(static x => !MathUtils.IsZero(x.X)))
            {
                // The first off-axis point is the reference used to choose which axis points to
                // keep.
                Point point = pathPointArray.FirstOrDefault(static x => !MathUtils.IsZero(x.X));
                List<Point> pointList = pathPointArray.Where(static x => MathUtils.IsZero(x.X, 1E-09)).ToList();
                // Removes axis points that coincide within 1E-06. The inner loop runs j from the
                // end, so a removal does not shift indices still to be visited.
                for (int i = 0; i < pointList.Count - 1; i++)
                {
                    for (int j = pointList.Count - 1; j > i; j--)
                    {
                        if (PointUtils.IsEqual(pointList[i], pointList[j], 1E-06))
                        {
                            pathPointArray.Remove(pointList[j]);
                            pointList.Remove(pointList[j]);
                        }
                    }
                }

                pointList = 
                [.. pathPointArray.Where(static x => MathUtils.IsZero(x.X, 1E-09))];
                if (pointList != null && pointList.Count > 1)
                {
                    // Keeps only the axis points whose Y distance to the reference is the
                    // smallest. For axis points at Y=0 and Y=0.3 and a reference at Y=0.1, the
                    // distances are 0.1 and 0.2, so the point at 0.3 is removed.
                    Point hiPoint = pointList.OrderBy(x => Math.Abs(x.Y - point.Y)).FirstOrDefault();
                    for (int i = pathPointArray.Count - 1; i >= 0; i--)
                    {
                        Point index = pathPointArray[i];
                        if (MathUtils.IsZero(index.X, 1E-09) && MathUtils.IsGreater(Math.Abs(index.Y - point.Y), Math.Abs(hiPoint.Y - point.Y), 1E-10))
                        {
                            pathPointArray.RemoveAt(i);
                        }
                    }
                }

                // Makes the path start and end on the axis by adding (0, first Y) and (0, last Y)
                // when needed, so the closed path shuts along X=0.
                point = pathPointArray[0];
                if (!MathUtils.IsEqual(point.X, 0, 1E-10))
                {
                    IList<Point> e = pathPointArray;
                    int insertIndex = 0;
                    double y = 0;
                    point = pathPointArray[0];
                    double startY = point.Y;
                    e.Insert(insertIndex, new Point(y, startY));
                }
                point = pathPointArray.Last();
                if (!MathUtils.IsEqual(point.X, 0, 1E-10))
                {
                    IList<Point> e = pathPointArray;
                    double y = 0;
                    point = pathPointArray.Last();
                    double endY = point.Y;
                    e.Add(new Point(y, endY));
                }
                List<Point> pointList1 = [];
                foreach (var item in pathPointArray)
                {
                    // Only X is scaled; Y keeps its section coordinate.
                    pointList1.Add(new Point(item.X * strScale, item.Y));
                }
                // Drops consecutive points closer than 1E-06 after scaling. The scan runs backward
                // so that RemoveAt leaves earlier indices valid.
                for (int i = pointList1.Count - 1; i > 0; i--)
                {
                    if (MathUtils.IsZero((pointList1[i] - pointList1[i - 1]).Length, 1E-06))
                    {
                        pointList1.RemoveAt(i);
                    }
                }
                Path2D path2D = Path2D.FromPoints(pointList1, true);
                if (path2D != null)
                {
                    // Section draws only the outline. Compression fills with the hatching brush,
                    // and any other type fills with the plain brush.
                    if (hatchType == HatchType.Section)
                    {
                        ISceneItem arg1 = Scene2DUtils.Display(scene, path2D, pen);
                        return;
                    }
                    IAreaBrush brush1 = (hatchType == HatchType.Compression ? hatchingBrush : brush);
                    Scene2DUtils.Display(scene, path2D, pen, brush1);
                }
            }
        }

        /// <summary>
        /// Strains are evaluated at the X coordinates of the two points. With isStress the region
        /// covers the part where the value is positive, otherwise the part where it is negative. If
        /// both values are zero or on the other sign, the method returns null.
        /// </summary>
        private static IRegion2D BuildSectionRegion(double sectZ, Point point1, Point point2, ISectCompModel polygon, PlaneDeformation deformation,
            bool isStress)
        {
            IRegion2D region2D = null;
            double item = polygon.Strains.EpsyTop(point1.X);
            double item1 = polygon.Strains.EpsyTop(point2.X);
            if (isStress)
            {
                if (MathUtils.IsLessOrEqual(item, 0, 1E-10) && MathUtils.IsLessOrEqual(item1, 0, 1E-10))
                {
                    return region2D;
                }
            }
            else if (MathUtils.IsGreaterOrEqual(item, 0, 1E-10) && MathUtils.IsGreaterOrEqual(item1, 0, 1E-10))
            {
                return region2D;
            }
            // When both values have strictly the same sign, the region is a four-sided outline. It
            // runs from the axis at point1.Y out to the scaled values and back to the axis at
            // point2.Y.
            if ((MathUtils.IsGreater(item, 0, 1E-10) && MathUtils.IsGreater(item1, 0, 1E-10)) || (MathUtils.IsLess(item, 0, 1E-10) && MathUtils.IsLess(item1, 0, 1E-10)))
            {
                Scene2DUtils.CreateLineStrip(new Point(0, point1.Y), new Point(sectZ * polygon.Strains.EpsyTop(point1.X), point1.Y), ref region2D);
                Scene2DUtils.CreateLineStrip(new Point(sectZ * polygon.Strains.EpsyTop(point1.X), point1.Y), new Point(sectZ * polygon.Strains.EpsyTop(point2.X), point2.Y), ref region2D);
                Scene2DUtils.CreateLineStrip(new Point(sectZ * polygon.Strains.EpsyTop(point2.X), point2.Y), new Point(0, point2.Y), ref region2D);
                Scene2DUtils.CreateLineStrip(new Point(0, point2.Y), new Point(0, point1.Y), ref region2D);
            }
            else
            {
                Point point = new();
                // Otherwise the values change sign or one is zero. point receives where the line
                // through point1 and point2 meets X=0, and outlines are drawn only over the part
                // on the drawn side.
                IntersectionInfo intersectionInfo = VectorUtils.LineStripIntersection(new Point(0, point1.Y), new Vector(0, 1), point2, point2 - point1, ref point, 1E-12);
                if (intersectionInfo != IntersectionInfo.No && intersectionInfo != IntersectionInfo.InternalError)
                {
                    // point3 is the endpoint with X above zero for stress, or below zero for
                    // strain.
                    Point point3 = MathUtils.IsGreater(point1.X, 0, 1E-10) ? point1 : point2;
                    if (!isStress)
                    {
                        point3 = MathUtils.IsLess(point1.X, 0, 1E-10) ? point1 : point2;
                    }
                    Scene2DUtils.CreateLineStrip(new Point(0, point3.Y), new Point(sectZ * polygon.Strains.EpsyTop(point3.X), point3.Y), ref region2D);
                    if (isStress)
                    {
                        // The stress curve between point3 and the crossing is split into at least
                        // three pieces about 0.025 long. Each piece end is mapped by sectZ times
                        // EpsyTop. For example, a distance of 0.1 gives 0.1 / 0.025 + 1 = 5
                        // pieces.
                        int count = Math.Max(3, (int)(PointUtils.Distance(point3, point) / 0.025) + 1);
                        for (int i = 1; i <= count; i++)
                        {
                            Point point4 = new()
                            {
                                X = point3.X + (point - point3).X / count * (i - 1),
                                Y = point3.Y + (point - point3).Y / count * (i - 1)
                            };
                            double y = point4.X;
                            Point point5 = new()
                            {
                                X = point3.X + (point - point3).X / count * i,
                                Y = point3.Y + (point - point3).Y / count * i
                            };
                            double nextX = point5.X;
                            Scene2DUtils.CreateLineStrip(new Point(sectZ * polygon.Strains.EpsyTop(y), point4.Y), new Point(sectZ * polygon.Strains.EpsyTop(nextX), point5.Y), ref region2D);
                        }
                    }
                    else
                    {
                        // The strain side is a single straight edge to the unscaled crossing
                        // point.
                        Scene2DUtils.CreateLineStrip(new Point(sectZ * polygon.Strains.EpsyTop(point3.X), point3.Y), point, ref region2D);
                    }
                    Scene2DUtils.CreateLineStrip(point, new Point(0, point3.Y), ref region2D);
                }
            }
            // region2D stays null when the intersection yields no point, because no strip was
            // added.
            if (region2D == null)
            {
                return region2D;
            }
            region2D.Outline.Close();
            return region2D;
        }
    }
}
