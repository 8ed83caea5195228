/*
 * Static presenter helpers that build Scene2D markers (arrow, dash, cross line) at one end of a
 * polyline contour and draw a 2D model's tendons into a shared scene. CalcMainDirection picks the
 * end segment and its side normal, and all three marker builders rely on it. Each builder returns
 * null when the contour has no segments. DrawTendonPart draws in a fixed order: calc-case tendon
 * forces, ordinary tendons, the checked level's network and tendons, and finally a nonconformity
 * tendon when that level has no tendons.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SyneLin.DRDesign;
using CI.SceneDrw2D;
using System.Windows;
using System.Windows.Media;
using GALVENO.Presenter;
using CI.Presentation2D;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Controls;
using SyneLin.DRDesign.Nonconformity;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Needs at least one segment, because it indexes Segments[0]. With includeFinalItem true
        /// it uses the first segment, from StartPoint to its end, and returns the negated
        /// perpendicular of that direction. Otherwise it uses the last segment walked backwards, so
        /// ptMin is the contour's final point.
        /// </summary>
        private static Vector CalcMainDirection(IPolyLine2D contour, bool includeFinalItem, out Point ptMin, out Point ptMax, out CI.GiCL2D.Direction point2DDirection)
        {
            ptMin = contour.StartPoint;
            ptMax = contour.Segments[0].EndPoint;
            point2DDirection = new CI.GiCL2D.Direction(contour.StartPoint, contour.Segments[0].EndPoint);
            var result = -((Vector)point2DDirection).Perpendicular();

            if (!includeFinalItem)
            {
                ptMin = contour.Segments[contour.Segments.Count - 1].EndPoint;
                // A single-segment contour has no earlier segment, so StartPoint serves as the
                // previous point.
                ptMax = contour.Segments.Count == 1 ? contour.StartPoint : contour.Segments[contour.Segments.Count - 2].EndPoint;

                point2DDirection = new CI.GiCL2D.Direction(ptMin, ptMax);
                // This perpendicular is not negated, unlike the first-segment case; the segment is
                // reversed here, so the sign change keeps the normal on the same side of the
                // contour.
                result = ((Vector)point2DDirection).Perpendicular();
            }

            return result;
        }

        private static Scene2D DrawArrow(Matrix scaler, IPolyLine2D contour, double contourWidth, bool includeFinalItem, Color color, object worldData)
        {
            if (contour.Segments.Count < 1)
            {
                return null;
            }
            var direction0 = default(CI.GiCL2D.Direction);
            Point ptMin, ptMax;
            var dir = CalcMainDirection(contour, includeFinalItem, out ptMin, out ptMax, out direction0);

            // The arrow sits five contour widths along the end segment, and it is skipped when the
            // segment is too short. For example, width 0.2 gives d = 1.0, so a segment 0.8 long
            // returns null.
            var d = 5 * contourWidth;
            if (MathHelper.IsGreater(d, GeomOperation.Distance(ptMin, ptMax), 0.01))
            {
                return null;
            }
            // The arrow is placed d along the segment from ptMin, then shifted sideways by one
            // contour width along the normal.
            var offset = GeomOperation.PointOnLine(ptMin, ptMax, d) + dir * contourWidth;
            var scene = new Scene2D();
            var brush = new Scene2D.Brush(color);
            scene.DrawArrow(scaler, offset, 
                contourWidth / 2, 
                brush, worldData);

            return scene;
        }

        private static Scene2D DrawDash(Matrix scaler, IPolyLine2D contour, bool includeFinalItem, Color color, object worldData)
        {
            if (contour.Segments.Count < 1)
            {
                return null;
            }
            var direction0 = default(CI.GiCL2D.Direction);
            Point ptMin, ptMax;
            var dir = CalcMainDirection(contour, includeFinalItem, out ptMin, out ptMax, out direction0);

            var pen = new Scene2D.Pen(color, 0);
            // The thickness set here replaces the 0 passed to the constructor.
            pen.Thickness = -0.001;
            var scene = new Scene2D();
            var d = 0.3;
            // Steps back from ptMin, opposite to the direction toward ptMax, so the dash extends
            // 0.3 beyond the contour end. The square end shape has size d / 3 = 0.1.
            var ptEnd = new Point(ptMin.X - d * direction0.X, ptMin.Y - d * direction0.Y);
            var item = scene.DrawLine(scaler, ptMin,
                ptEnd,
                null, Scene2D.CommonShape.Square, d / 3,
                pen, worldData);

            return scene;
        }

        private static Scene2D DrawStrightLine(Matrix scaler, IPolyLine2D contour, double contourWidth, bool includeFinalItem, Color color, object worldData)
        {
            if (contour.Segments.Count < 1)
            {
                return null;
            }
            var direction0 = default(CI.GiCL2D.Direction);
            Point ptMin, ptMax;
            var dir = CalcMainDirection(contour, includeFinalItem, out ptMin, out ptMax, out direction0);
            var scene = new Scene2D();

            var pen = new Scene2D.Pen(color, contourWidth);
            var start = 0;
            var offset = contourWidth * 4;
            // Because start is 0, ptStart is ptMin moved four widths along the normal.
            var ptStart = new Point(ptMin.X - start * direction0.X + offset * dir.X, ptMin.Y - start * direction0.Y + offset * dir.Y);
            var ptEnd = new Point(ptStart.X - 2 * offset * dir.X, ptStart.Y - 2 * offset * dir.Y);
            scene.DrawLine(ptStart, ptEnd, pen, worldData);            

            return scene;
        }

        private static void DrawTendonPart(IDRModel2D model2D,
            Scene2D scene, DRModel2DPresenterSetup setup, bool excludeForceDirection)
        {
            var s = setup.Matrix();

            #region Draw DRModel2D

            if (setup.CheckedBlocksTendonDirection)
            {
                // Only the calc case whose Id matches setup.CalcCaseId is used; when none matches,
                // no tendon forces are drawn.
                var calcCase = model2D.CalcCases.FirstOrDefault(x => x.Id == setup.CalcCaseId);

                if (calcCase != null)
                {
                    foreach (var tendon in calcCase.TendonForces)
                    {
                        DrawTendon(s, tendon.Item1, scene, setup, true);
                    }
                }
            }

            // Everything below depends on CheckedTendon, but the calc-case forces above do not.
            if (!setup.CheckedTendon)
            {
                return;
            }

            var checkedTendonDir = IsSetupValid(setup);
            var forceDirectionToo = false;

            // When excludeForceDirection is set, the list is empty, so no tendon is skipped for
            // being on a selected level.
            List<int> allSelectedLevels = excludeForceDirection ?
                new List<int>() : GetSelectedLevels(model2D);

            foreach (var tendon in model2D.Reinforcement.AllTendons)
            {
                if (!allSelectedLevels.Contains(tendon.Level))
                {
                    // A tendon is skipped here when its type and level appear in
                    // CheckedNetworkSettings, and also when it is on the checked level while the
                    // setup is valid; the checked level is drawn separately below.
                    if (setup.CheckedNetworkSettings == null ||
                        !setup.CheckedNetworkSettings.Any(x => x.Item1 == tendon.GetType() &&
                        x.Item2 == tendon.Level))
                    {
                        if (!checkedTendonDir || tendon.Level != setup.CheckedTendonLevel)
                        {
                            Func<bool> worldDataFunc = model2D.GetSelectionFunc(tendon.Level);
                            DrawTendonPart(s, tendon, scene, false,
                                GetTendonColor(tendon, setup),
                                GetDefaultTendonColor(setup), checkedTendonDir, worldDataFunc, setup.HighlightSelection);
                        }
                    }
                }
            }

            var blockTendon = checkedTendonDir ?
                model2D.Reinforcement.AllTendons.Where(x => x.Level == setup.CheckedTendonLevel) : null;

            if (blockTendon != null && blockTendon.Any())
            {
                // The network is drawn before the checked level's tendons, so the tendons render
                // after it.
                DrawFirsTendonNetwork(model2D, scene, setup, blockTendon, forceDirectionToo, checkedTendonDir);
                foreach (var tendon in blockTendon)
                {
                    DrawTendon(s, tendon, scene, setup, false);
                }
            }

            // A nonconformity is drawn only when the setup is valid, a DRModel2DNonConformity
            // exists for the checked level, and that level has no tendons at all.
            var drawNonConformity = checkedTendonDir && (model2D.NonConformities.OfType<DRModel2DNonConformity>().Any(x => x.Level == setup.CheckedTendonLevel)) && (!model2D.Reinforcement.AllTendons.Any(y => y.Level == setup.CheckedTendonLevel));
            if (drawNonConformity)
            {
                var nc = checkedTendonDir ?
                    model2D.NonConformities.OfType<DRModel2DNonConformity>().FirstOrDefault(x => x.Level == setup.CheckedTendonLevel) : null;
                List<Tendon2D> tendonList;

                // Only a nonconformity whose payload is a Tendon2D produces a drawing. Any other
                // payload leaves tendonList null, and nothing is drawn.
                if (nc != null && nc.Nonconformity() is Tendon2D)
                {
                    tendonList = new List<Tendon2D>();
                    tendonList.Add(nc.Nonconformity() as Tendon2D);
                }
                else
                {
                    tendonList = null;    
                }
                if (tendonList != null)
                {
                    if (tendonList.Count > 0)
                    {
                        DrawTendonSet(model2D, scene, setup, tendonList, forceDirectionToo, checkedTendonDir);
                    }
                }
            }
            #endregion
        }
    }
}
