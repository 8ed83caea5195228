/*
 * Draws dimension lines, paired connecting lines and tendon ducts for a reinforced section into a
 * Scene2D, and rebuilds a polyline. Every point is built with Geom.Point3D(0, x, y), so section X
 * and Y fill the second and third coordinates. The two dimension methods take their offset by ref
 * and move it by 1.2 text heights on each drawn dimension, so a caller can stack successive
 * dimensions with one variable. PresentLinesBetweenPoints empties the list it is given, and
 * PresentTendonDuct can be filtered by a section model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

using CI.BasicTypes;
using GALVENO.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;

using GALVENO.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using System.Windows.Media.Media3D;

using CI.Presentation2D;
using GALVENO.UI.Services.Concrete.CrossSectionComposite;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Provides reinforced concrete section presenting in a scene.
    /// </summary>
    public static partial class ReinfSectionPresenter3D
    {
        /// <summary>
        /// Draws a horizontal dimension between beg.X and beg.Y's partner end.X at height ypos,
        /// then lowers ypos; a zero-width span draws nothing and leaves ypos unchanged.
        /// </summary>
        private static void DimLineH3D(Point beg, Point end, ref double ypos, Scene2D scene, bool addDotLines, bool addDotLineInAxis)
        {

            if (MathNet.IsZero(beg.X - end.X)) return;
            if (addDotLines)
            {
                var pen = new Scene2D.Pen();
                pen.Thickness = ThicknessDiagramLine;

                // Extension lines run from the old ypos, before the shift below, down to each
                // point; an end lying at X = 0 gets none unless addDotLineInAxis is set.
                if (!MathNet.IsZero(beg.X) || addDotLineInAxis)
                    scene.AddLine(Geom.Point3D(0, beg.X, ypos), Geom.Point3D(0, beg.X, beg.Y), pen);
                if (!MathNet.IsZero(end.X) || addDotLineInAxis)
                    scene.AddLine(Geom.Point3D(0, end.X, ypos), Geom.Point3D(0, end.X, end.Y), pen);

            }
            double thicknText = GeneralStyles.CrossSectionStyles.DimensionTexterHeightToColumnHeight;
            // Because ypos is by ref, the shift persists: with text height 1.0, three calls
            // starting at 0 draw at -1.2, -2.4 and -3.6.
            ypos -= thicknText * 1.2;
            double thick = thicknText / 4.0;


            double begin = Math.Min(beg.X, end.X);
            double endd = Math.Max(beg.X, end.X);
            // The dimension line overhangs each end by a quarter text height; the ticks reach one
            // quarter below and a full text height above it, and the last two lines are the
            // diagonal slashes at the ends.
            scene.AddLine(Geom.Point3D(0, begin - thick, ypos), Geom.Point3D(0, endd + thick, ypos));
            scene.AddLine(Geom.Point3D(0, begin, ypos - thick), Geom.Point3D(0, begin, ypos + thicknText));
            scene.AddLine(Geom.Point3D(0, endd, ypos - thick), Geom.Point3D(0, endd, ypos + thicknText));
            scene.AddLine(Geom.Point3D(0, begin - thick, ypos - thick), Geom.Point3D(0, begin + thick, ypos + thick));
            scene.AddLine(Geom.Point3D(0, endd - thick, ypos - thick), Geom.Point3D(0, endd + thick, ypos + thick));

            // The label is the absolute length formatted by DimensionValueConverter and centred on
            // the span's midpoint.
            scene.AddTextCenterToMiddle((string)DimensionValueConverter.Instance.Convert(Math.Abs(beg.X - end.X), typeof(double), null, null),
                thicknText, Geom.Point3D(0, (begin + endd) / 2, ypos), 20.0, Scene2D.TextAlign.CenterBaselineLine, null, null);
        }
        /// <summary>
        /// Vertical counterpart of DimLineH3D using Y values and xpos, with the label given 90.0
        /// instead of 20.0 and slashes of opposite slope.
        /// </summary>
        private static void DimLineV3D(Point beg, Point end, ref double xpos, Scene2D scene, bool addDotLines, bool addDotLineInAxis)
        {

            if (MathNet.IsZero(beg.Y - end.Y)) return;
            if (addDotLines)
            {
                var pen = new Scene2D.Pen();
                pen.Thickness = ThicknessDiagramLine;

                if (!MathNet.IsZero(beg.Y) || addDotLineInAxis)
                    scene.AddLine(Geom.Point3D(0, xpos, beg.Y), Geom.Point3D(0, beg.X, beg.Y), pen);
                if (!MathNet.IsZero(end.Y) || addDotLineInAxis)
                    scene.AddLine(Geom.Point3D(0, xpos, end.Y), Geom.Point3D(0, end.X, end.Y), pen);

            }
            double thicknText = GeneralStyles.CrossSectionStyles.DimensionTexterHeightToColumnHeight;
            xpos -= thicknText * 1.2;
            double thick = thicknText / 4.0;

            double begin = Math.Min(beg.Y, end.Y);
            double endd = Math.Max(beg.Y, end.Y);
            scene.AddLine(Geom.Point3D(0, xpos, begin - thick), Geom.Point3D(0, xpos, endd + thick));
            scene.AddLine(Geom.Point3D(0, xpos - thick, begin), Geom.Point3D(0, xpos + thicknText, begin));
            scene.AddLine(Geom.Point3D(0, xpos - thick, endd), Geom.Point3D(0, xpos + thicknText, endd));
            scene.AddLine(Geom.Point3D(0, xpos - thick, begin + thick), Geom.Point3D(0, xpos + thick, begin - thick));
            scene.AddLine(Geom.Point3D(0, xpos - thick, endd + thick), Geom.Point3D(0, xpos + thick, endd - thick));

            scene.AddTextCenterToMiddle((string)DimensionValueConverter.Instance.Convert(Math.Abs(beg.Y - end.Y), typeof(double), null, null),
                thicknText, Geom.Point3D(0, xpos, (begin + endd) / 2), 90.0, Scene2D.TextAlign.CenterBaselineLine, null, null);
        }
        /// <summary>
        /// Removes points from the caller's list as it draws, so a list with four or more points
        /// ends empty; exactly two points give one line and the list is kept.
        /// </summary>
        private static void PresentLinesBetweenPoints(IList<Point> points, Scene2D.Pen pen, Scene2D scene)
        {
            var data = new
            {
                points
            };

            if (data.points.Count() == 2)
            {
                scene.AddLine(data.points[0], data.points[1], pen);
                return;
            }
            // Odd counts and fewer than two points draw nothing.
            if (data.points.Count() < 2
                || data.points.Count() % 2 != 0)
                return;
            var first = data.points.OrderByDescending(s => s.Y).FirstOrDefault();
            while (data.points.Count() >= 2)
            {

                var second = default(System.Windows.Point);

                // Remove drops the first equal element, so duplicate points are consumed one at a
                // time.
                bool rem = data.points.Remove(first);
                second = data.points.OrderBy(s => s.Y).FirstOrDefault();
                scene.AddLine(first, second, pen);

                bool rem2 = data.points.Remove(second);

                if (data.points.Count() >= 2)
                {
                    first = data.points.OrderBy(s => s.Y).FirstOrDefault();
                }
            }
        }
        private static void PresentTendonDuct(
            IReinforcedSection reinfSection,
            Scene2D scene, double lcsRotation
            , IReinforcedSectModel reinfSectModel = null)
        {
            // lcsRotation is in radians and Matrix.Rotate takes degrees, hence the conversion.
            var rotcom = new Matrix();
            rotcom.Rotate(lcsRotation * 180 / Math.PI);
            foreach (var reg in reinfSection.Groups)
                foreach (var cable in reg.Bars())
                {
                    var data = new
                    {
                        duct = cable
                    };

                    bool b = true;
                    // With a model, a bar's duct is drawn only if exactly one component references
                    // that bar; zero or several matches skip it.
                    if (reinfSectModel != null)
                    {
                        b = reinfSectModel.Components.Where(
                            s => s.GeometryElement == cable).Count() == 1;
                    }
                    if (b)
                    {
                        // Each duct is drawn in its own scene and inserted at its duct point after
                        // rotation by the section's local rotation.
                        Scene2D ductScene = TendonDuctScene.Create(data.duct.TendonDuct, TendonDuctScene.DuctPen, true, TendonDuctScene.DuctBrush);
                        var ductPoint = data.duct.TendonDuctPoint;
                        scene.AddScene(ductScene, 1.0, 0.0, rotcom.Transform(Geom.Point3D(0, ductPoint.X, ductPoint.Y)), "", null, "");
                    }
                }
        }
        /// <summary>
        /// Returns null unless the open path has exactly one contour; otherwise copies that contour
        /// into a new polyline.
        /// </summary>
        private static IPolyLine2D ConvertPolyLineTo3D(IPolyLine2D orig)

        {
            var path = CI.GiCL2D.Path2D.ConvertFrom(orig, closePath: false);

            if (path != null)
            {
                if (path.Count() == 1)
                {
                    var contour = path.FirstOrDefault();
                    if (contour != null)
                    {
                        var polyline = new PolyLine2D();
                        polyline.StartPoint = new IdaComPoint2D(Geom.Point3D(0.0, contour.FirstPoint.X, contour.FirstPoint.Y));
                        var lastpunkt = contour.FirstPoint;
                        foreach (var s in contour)
                        {
                            // lastpunkt is passed by ref to GisLPoints and then set to the
                            // segment's last point, so each segment's points follow on from the
                            // previous segment's end.
                            foreach (var t in s.GisLPoints(ref lastpunkt))
                            {
                                polyline.Segments.Add(new LineSegment2D(Geom.Point3D(0.0, t.X, t.Y)));
                            }
                            lastpunkt = s.LastPoint;
                        }
                        return polyline;
                    }
                }
            }
            return null;
        }
    }
}
