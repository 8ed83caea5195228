/*
 * Draws length dimensions for a reinforced section into a 2D scene, passing each plane coordinate
 * pair to ProjectIsometric with a leading zero. DrawSectionDimensions finds the smallest outline
 * end-point Y and X over the section components and starts one text size beyond them. It then
 * draws a horizontal and a vertical dimension from the origin to each section point. Both drawing
 * methods lower the level they get by ref, so later dimensions stack further out instead of
 * overlapping. Points lying on an axis keep their own level, apart from the other points.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.GeomItemPresentation;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        private static void DrawSectionDimensions(IReinforcedSection reinforcedSection, IList<Point> sectionPoints, Scene2D scene)
        {
            // An empty point list draws nothing.
            if (sectionPoints.Count() < 1) { return; }

            double yMin = double.NaN;
            foreach (var component in reinforcedSection.CrossSection.CrossSectionComponent.Components)
            {
                var endPoint = component.Geometry.Outline.Segments.OrderBy(seg => seg.EndPoint.Y).FirstOrDefault().EndPoint;
                double yB = endPoint.Y;
                // NaN counts as "not yet set", so the first component seeds yMin.
                yMin = double.IsNaN(yMin) ? yB : Math.Min(yMin, yB);
            }

            // The first row sits one text size below the lowest end point, or below 0 when there
            // are no components.
            double levelAxis = (double.IsNaN(yMin) ? 0 : yMin) - PenAndFontToRealSizeOnPlane(DefaultScale());
            double levelOther = levelAxis;

            // Each drawn dimension lowers the level it used, so points taken top-down get rows
            // that step further down.
            foreach (var point in sectionPoints.OrderByDescending(point => point.Y))
            {
                var pointLocal = point;
                // A point whose X is within 1e-10 of zero has no horizontal length to the origin.
                // DrawHorizontalDimension returns early for it and leaves its level alone.
                var level = Math.Abs(pointLocal.X) < 1e-10 ? levelAxis : levelOther;
                DrawHorizontalDimension(pointLocal, new Point(), ref level, scene, true, false);
                // The lowered level is written back only to the track that was used, so axis
                // points and other points stack apart.
                levelAxis = Math.Abs(pointLocal.X) < 1e-10 ? level : levelAxis;
                levelOther = Math.Abs(pointLocal.X) < 1e-10 ? levelOther : level;
            }

            double xMin = double.NaN;
            foreach (var component in reinforcedSection.CrossSection.CrossSectionComponent.Components)
            {
                var endPoint = component.Geometry.Outline.Segments.OrderBy(seg => seg.EndPoint.X).FirstOrDefault().EndPoint;
                double xB = endPoint.X;
                xMin = double.IsNaN(xMin) ? xB : Math.Min(xMin, xB);
            }

            // Vertical rows start one text size left of the smallest outline end-point X and move
            // further left with each dimension.
            levelAxis = (double.IsNaN(xMin) ? 0 : xMin) - PenAndFontToRealSizeOnPlane(DefaultScale());
            levelOther = levelAxis;

            foreach (var point in sectionPoints.OrderByDescending(point => point.X))
            {
                var pointLocal = point;
                var level = Math.Abs(pointLocal.Y) < 1e-10 ? levelAxis : levelOther;
                DrawVerticalDimension(pointLocal, new Point(), ref level, scene, true, false);
                levelAxis = Math.Abs(pointLocal.Y) < 1e-10 ? level : levelAxis;
                levelOther = Math.Abs(pointLocal.Y) < 1e-10 ? levelOther : level;
            }
        }

        /// <summary>
        /// Draws the X distance between p1 and p2 at height level, then lowers level by 1.2 text
        /// sizes. With a text size of 10, level drops by 12 and the tick size is 2.5.
        /// </summary>
        private static void DrawHorizontalDimension(
            Point p1, Point p2, ref double level,
            Scene2D scene, bool drawLine, bool writeDoubles)
        {
            // Equal X values draw nothing and leave level unchanged, so no empty row is used up.
            if (Math.Abs(p1.X - p2.X) < 0.000000001) { return; }

            if (drawLine)
            {
                var pen = CreatePen();
                pen.Width = PenWidth;
                // An extension line at X zero is skipped unless writeDoubles is set. Callers pass
                // the origin as p2, so its extension line is never drawn.
                if (Math.Abs(p1.X) >= 1e-9 || writeDoubles)
                {
                    scene.CreateLine(ProjectIsometric(0, p1.X, level), ProjectIsometric(0, p1.X, p1.Y), pen);
                }
                if (Math.Abs(p2.X) >= 1e-9 || writeDoubles)
                {
                    scene.CreateLine(ProjectIsometric(0, p2.X, level), ProjectIsometric(0, p2.X, p2.Y), pen);
                }
            }

            double textSize = PenAndFontToRealSizeOnPlane(DefaultScale());
            double levelSep = textSize * 1.2;
            // Level is lowered before drawing, so the caller gets back the row this dimension
            // used.
            level -= levelSep;

            double size = textSize / 4;

            // These hold the minimum and maximum X, the two ends of the dimension line.
            var xMean = Math.Min(p1.X, p2.X);
            var yMean = Math.Max(p1.X, p2.X);

            scene.CreateLine(ProjectIsometric(0, xMean - size, level), ProjectIsometric(0, yMean + size, level));

            scene.CreateLine(ProjectIsometric(0, xMean, level - size), ProjectIsometric(0, xMean, level + textSize));
            scene.CreateLine(ProjectIsometric(0, yMean, level - size), ProjectIsometric(0, yMean, level + textSize));

            // Each end gets a diagonal slash of length size in both directions across the tick.
            scene.CreateLine(ProjectIsometric(0, xMean - size, level - size), ProjectIsometric(0, xMean + size, level + size));
            scene.CreateLine(ProjectIsometric(0, yMean - size, level - size), ProjectIsometric(0, yMean + size, level + size));

            // The label shows the absolute length from DimensionConverter, centred between the
            // ends. For p1.X = 0.3 and p2.X = 0 it sits at X = 0.15.
            var txtMaxMoment = scene.CreateText((string)DimensionConverter.Convert(Math.Abs(p1.X - p2.X), typeof(double), null, null), textSize, ProjectIsometric(0, (xMean + yMean) / 2, level),
            20, Scene2D.TextAlign.Bottom);
        }

        /// <summary>
        /// Mirrors DrawHorizontalDimension for Y distances: here level is an X position, and the
        /// extension lines run horizontally to each point.
        /// </summary>
        private static void DrawVerticalDimension(
            Point p1, Point p2, ref double level,
            Scene2D scene, bool drawLine, bool writeDoubles)
        {
            if (Math.Abs(p1.Y - p2.Y) < 0.000000001) { return; }

            if (drawLine)
            {
                var pen = CreatePen();
                pen.Width = PenWidth;
                if (Math.Abs(p1.Y) >= 1e-9 || writeDoubles)
                {
                    scene.CreateLine(ProjectIsometric(0, level, p1.Y), ProjectIsometric(0, p1.X, p1.Y), pen);
                }
                if (Math.Abs(p2.Y) >= 1e-9 || writeDoubles)
                {
                    scene.CreateLine(ProjectIsometric(0, level, p2.Y), ProjectIsometric(0, p2.X, p2.Y), pen);
                }
            }

            double textSize = PenAndFontToRealSizeOnPlane(DefaultScale());
            double levelSep = textSize * 1.2;
            level -= levelSep;

            double size = textSize / 4;

            var xMean = Math.Min(p1.Y, p2.Y);
            var yMean = Math.Max(p1.Y, p2.Y);

            scene.CreateLine(ProjectIsometric(0, level, xMean - size), ProjectIsometric(0, level, yMean + size));

            scene.CreateLine(ProjectIsometric(0, level - size, xMean), ProjectIsometric(0, level + textSize, xMean));
            scene.CreateLine(ProjectIsometric(0, level - size, yMean), ProjectIsometric(0, level + textSize, yMean));

            // The slashes lean the opposite way from the horizontal version, because the
            // coordinate order is swapped.
            scene.CreateLine(ProjectIsometric(0, level - size, xMean + size), ProjectIsometric(0, level + size, xMean - size));
            scene.CreateLine(ProjectIsometric(0, level - size, yMean + size), ProjectIsometric(0, level + size, yMean - size));

            // The label is centred at the Y midpoint and passes 90 where the horizontal version
            // passes 20.
            var txtMaxMoment = scene.CreateText((string)DimensionConverter.Convert(Math.Abs(p1.Y - p2.Y), typeof(double), null, null), textSize, ProjectIsometric(0, level, (xMean + yMean) / 2),
            90, Scene2D.TextAlign.Bottom);
        }
    }
}
