/*
 * Draws reinforcement for a 3D isometric view of a reinforced section: bars become circle markers,
 * single-polyline outlines are re-projected through ProjectIsometric, and polyline points whose
 * nearby probe falls outside a region are marked. ExtractPolyLine, ExtractOffsetPolyLine and
 * MarkPointsOutsideRegion share one walk: convert to a Path2D, reject anything other than exactly
 * one polyline, then visit points segment by segment with PointsFromStart while carrying the
 * previous end point. DrawSortedPoints pairs hatching intersection points into line segments by
 * vertical proximity.
 */
using CI.GiCL2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.SectionModel;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        /// <summary>
        /// Draws nothing for odd counts or fewer than two points. For four or more points the
        /// caller's list is consumed and left empty, while with exactly two it is not touched.
        /// </summary>
        private static void DrawSortedPoints(IList<System.Windows.Point> hatchingLine, Scene2D.Pen pen,
                                         Scene2D scene)
        {
            if (hatchingLine.Count == 2)
            {
                scene.NewLineSegment(hatchingLine[0], hatchingLine[1], pen, null);
            }
            else if (hatchingLine.Count >= 2 && hatchingLine.Count % 2 == 0)
            {
                // Pairing starts from the highest point and joins it to the remaining point
                // nearest in Y. Example: Y values 10, 9, 5, 4 give segments 10–9 and 5–4.
                var tempPoint = hatchingLine.OrderByDescending(x => x.Y).FirstOrDefault();
                while (hatchingLine.Count >= 2)
                {
                    hatchingLine.Remove(tempPoint);
                    var xPoint = hatchingLine.OrderBy(x => Math.Abs(x.Y - tempPoint.Y)).FirstOrDefault();
                    scene.NewLineSegment(tempPoint, xPoint, pen, null);
                    hatchingLine.Remove(xPoint);
                    if (hatchingLine.Count >= 2)
                    {
                        // The next start is the remaining point closest in Y to the end just
                        // drawn, so pairs are drawn from the top downward.
                        tempPoint = hatchingLine.OrderBy(x => Math.Abs(x.Y - xPoint.Y)).FirstOrDefault();
                    }
                }
            }
        }

        private static void DrawReinforcementBars(IReinforcedSection reinfSection, Scene2D scene, double angleRotation,
            IReinforcedSectModel section = null)
        {
            Matrix m = new Matrix();
            // Matrix.Rotate takes degrees, so the angle in radians is converted first.
            m.Rotate(angleRotation * 180 / Math.PI);
            foreach (var barGroup in reinfSection.AllBarGroups)
            {
                foreach (var bar in barGroup.AllBars)
                {
                    if (section != null)
                    {
                        // When a section model is given, a bar is drawn only if exactly one
                        // component has the UID of its section component; zero or several matches
                        // skip it.
                        if (section.SectCompList.Count(c => c.UID == bar.SectionComponent.UID) != 1)
                            continue;
                    }
                    var barScene = CreateCircleOutline(bar.Diameter, Colors.Black, true, Colors.Gray);
                    scene.NewPolyMarker(barScene, 1.0, 0.0, m.Transform(ProjectIsometric(0, bar.Location.X, bar.Location.Y)), "", null, "");
                }
            }
        }

        private static IPolyLine2D ExtractPolyLine(IPolyLine2D shape)
        {
            Path2D path2D = shape.ToPath2D(false);
            // Only a path made of exactly one polyline is projected; anything else yields null.
            if (path2D == null || path2D.Count() != 1)
                return null;
            Path2D.Polyline polyLine = path2D.FirstOrDefault();
            if (polyLine == null)
                return null;

            var newPolyLine = PolyLine2D.Create();
            var offsetInYGlobal = 0.0;
            var startPoint = polyLine.StartPoint;
            newPolyLine.StartPoint = new IdaComPoint2D(ProjectIsometric(offsetInYGlobal, startPoint.X, startPoint.Y));

            var pt0 = polyLine.StartPoint;
            foreach (var segment in polyLine)
            {
                foreach (var point in PointsFromStart(segment, ref pt0))
                {
                    newPolyLine.Segments.Add(new LineSegment2D(ProjectIsometric(0, point.X, point.Y)));
                }
                // The segment end becomes the start for the next segment's points.
                pt0 = segment.Until;

            }

            return newPolyLine;
        }

        private static IPolyLine2D ExtractOffsetPolyLine(IPolyLine2D shape, double scale)
        {
            Path2D path2D = shape.ToPath2D(false);
            if (path2D == null || path2D.Count() != 1)
                return null;
            Path2D.Polyline polyLine = path2D.FirstOrDefault();
            if (polyLine == null)
                return null;

            var newPolyLine = PolyLine2D.Create();
            var startPoint = polyLine.StartPoint;
            // Unlike ExtractPolyLine, the scaled and negated 2D coordinates go into the first two
            // projection arguments with the third set to zero, so the outline lands on a different
            // plane.
            newPolyLine.StartPoint = new IdaComPoint2D(ProjectIsometric(-startPoint.Y * scale, -startPoint.X * scale, 0));

            var pt0 = polyLine.StartPoint;
            foreach (var segment in polyLine)
            {
                foreach (var point in PointsFromStart(segment, ref pt0))
                {
                    newPolyLine.Segments.Add(new LineSegment2D(ProjectIsometric(-point.Y * scale, -point.X * scale, 0)));
                }
                pt0 = segment.Until;

            }

            return newPolyLine;
        }

        private static void MarkPointsOutsideRegion(IRegion2D section, IPolyLine2D polyLine, Scene2D scene)
        {

            var innerPoint = new PointInsideRegion2D(section);
            // The probe lies 0.001 away from each point at 20° above the negative X axis, about
            // (-0.00094, +0.00034).
            var epsilon = 1.0e-3;
            Path2D path2D = polyLine.ToPath2D(false);
            if (path2D == null || path2D.Count() != 1)
                return;
            Path2D.Polyline polyLine2D = path2D.FirstOrDefault();
            if (polyLine2D == null)
                return;
            var pt0 = polyLine2D.StartPoint;
            foreach (var segment in polyLine2D)
            {
                foreach (var point in PointsFromStart(segment, ref pt0))
                {
                    var startPoint = new System.Windows.Point(point.X - epsilon * Math.Cos(20 * Math.PI / 180), point.Y + epsilon * Math.Sin(20 * Math.PI / 180));
                    // A point is marked when its probe lies outside the region, so points on the
                    // boundary are judged by the side the probe falls on.
                    if (!innerPoint.Contains(ref startPoint, tolerance: 1e-12))
                    {
                        DrawPointMarker(point, scene);
                    }
                }
                pt0 = segment.Until;
            }
        }
    }
}
