/*
 * Draws the strain profile of a section cut as a 2D diagram, where the vertical position comes
 * from rotated section geometry and the horizontal offset is a scaled value measured from the axis
 * x = 0. DrawStrainCutLine takes the two extreme points for the cut and draws them as a plain
 * outline or as one or two filled regions. DrawStressResultants maps every polygon vertex to a
 * point at its concrete strain and fills the resulting outline. Both draw into the given Scene2D
 * and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using CI.Common;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Common;
using CI.Math;
using GALVENO.Services.PresentationTypes;
using GALVENO.Services.PresentationTypes.Common;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Prikazuje prerez sa naznačenim raspodelama napona i deformaija kroz presek.
    /// </summary>
    public static partial class StressStrainCutPresenter
    {
        private static void DrawStrainCutLine(ISectCompModel sectCompModel, PlaneDeformation planeDeformation,
            double cutAngle, SetupPresenter setupPresenter, double elongationAngle, double zoom, Color lineColor, Scene2D scene)
        {
            // p0 and p1 are the two extreme points that ComputePolygonExtremes returns for this
            // deformation and cut angle.
            Point p0, p1;
            ComputePolygonExtremes(sectCompModel, planeDeformation, cutAngle, out p0, out p1);

            var stressMatrix = new Matrix();
            // Matrix.Rotate takes degrees, so the radian angle is converted first.
            stressMatrix.Rotate(elongationAngle * 180 / System.Math.PI);

            var p0r = stressMatrix.Transform(p0);
            var p1r = stressMatrix.Transform(p1);

            // Only Y is kept from the rotation. X is replaced by the unrotated X times zoom, so a
            // point (2, y) with zoom 10 ends up at X = 20.
            p0r.X = p0.X * zoom;
            p1r.X = p1.X * zoom;

            var linePen = new Scene2D.Pen(lineColor, 0d);

            // Without visible hatching, only the profile line and two horizontal ticks back to the
            // axis x = 0 are drawn.
            if (setupPresenter.HatchType == HatchType.None || !setupPresenter.IsHatchVisible)
            {
                scene.AddLine(p0r, p1r, linePen, null);
                scene.AddLine(p0r, new Point(0, p0r.Y), linePen, null);
                scene.AddLine(p1r, new Point(0, p1r.Y), linePen, null);
                return;
            }
            IRegion2D r1 = null;
            IRegion2D r2 = null;

            var intPoint = new Point();
            // Intersects the vertical axis x = 0 with the line through p0r and p1r to find where
            // the profile changes sign.
            var p2 = Point2DA.IntersectionWithTwoPoints(new Point(0, p0r.Y), new Vector(0, 1), p1r,
                GeometryCalculations.CalculateDirectionIncrementalVector(p0r, p1r), ref intPoint, 1e-12);
            // A crossing counts only if it lies strictly between p0r.Y and p1r.Y, within 1e-10.
            // Skew or collinear results, and crossings at or beyond an end, fall through to the
            // single-region branch.
            if (p2 != IntersectionInfo.IntersectionWithScrewedLines && p2 != IntersectionInfo.SegmentToCollinearLine
                && intPoint.Y.IsLess(p1r.Y, 1e-10) && intPoint.Y.IsGreater(p0r.Y, 1e-10))
            {
                // Each side of the sign change becomes its own triangle: axis foot, extreme point,
                // crossing point.
                RegionCreation.AddPolylineRegionSegment(new Point(0, p0r.Y), p0r, ref r1);
                RegionCreation.AddPolylineRegionSegment(new Point(p0r.X, p0r.Y), intPoint, ref r1);
                r1.Outline.Close();

                RegionCreation.AddPolylineRegionSegment(new Point(0, p1r.Y), p1r, ref r2);
                RegionCreation.AddPolylineRegionSegment(new Point(p1r.X, p1r.Y), intPoint, ref r2);
                r2.Outline.Close();
            }
            else
            {
                // With no crossing, the area between the axis and the profile is a single
                // quadrilateral.
                RegionCreation.AddPolylineRegionSegment(new Point(0, p0r.Y), p0r, ref r1);
                RegionCreation.AddPolylineRegionSegment(p0r, p1r, ref r1);
                RegionCreation.AddPolylineRegionSegment(p1r, new Point(0, p1r.Y), ref r1);
                r1.Outline.Close();
            }

            var drawingRect = scene.DrawingRect;
            var hatchSpacing = 0.05 * drawingRect.Height;
            var hatch = setupPresenter.HatchType == HatchType.Hatch
                ? Scene2D.GetHatchBrush(0, hatchSpacing, Settings.Default.ConcreteHatchRotationAngle, linePen)
                : Scene2D.GetSolidBrush(linePen.Color);

            if (r1 != null)
            {
                scene.DrawPolygon(r1.ToPolygon(false), linePen, hatch, null);
            }

            if (r2 != null)
            {
                scene.DrawPolygon(r2.ToPolygon(false), linePen, hatch, null);
            }
        }

        private static void DrawStressResultants(ISectCompModel sectCompModel, PlaneDeformation planeDeformation, double elongationAngle,
            double xScalingFactor,
            Color lineColor, Scene2D scene, double cutAngle)
        {
            var strainMatrix = new Matrix();
            strainMatrix.Rotate(-elongationAngle * 180 / System.Math.PI);

            var linePen = new Scene2D.Pen(lineColor, 0d);

            var rotationMatrix = new Matrix();
            rotationMatrix.Rotate(cutAngle * 180 / System.Math.PI);

            IList<Point> strainPoints = new List<Point>();

            // Each vertex is mapped to one diagram point, in vertex order, so the filled polygon
            // follows the section outline.
            foreach (var polygonPoint in (sectCompModel as ModelPolygonComponent).Vertices)
            {
                var xStrain = sectCompModel.CalculateConcreteStrain(planeDeformation,
                    polygonPoint.GetStrainOrigin());

                var rotatedPolygonPoint = rotationMatrix.Transform(polygonPoint);

                // The vertex is rotated by cutAngle and then back by elongationAngle, and only Y
                // is kept. X is the concrete strain times xScalingFactor.
                var strainPoint = new Point(xStrain * xScalingFactor, strainMatrix.Transform(rotatedPolygonPoint).Y);

                strainPoints.Add(strainPoint);

                scene.AddLine(new Point(0, strainPoint.Y), strainPoint, linePen, null);
            }
            var hatch = Scene2D.GetSolidBrush(Colors.LightBlue);

            // The points are passed with the flag set to true and filled light blue over the
            // per-vertex ticks.
            scene.DrawPolygon(strainPoints.ToCollection(true, null), linePen, hatch, null);
        }
    }
}
