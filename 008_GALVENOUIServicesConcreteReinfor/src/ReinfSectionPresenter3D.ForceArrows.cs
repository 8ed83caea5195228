/*
 * Builds 3D scene pieces for a reinforced section: bars drawn as wire lines around a circle, and
 * axial force arrows made of a shaft, a wire cone and a text label. AddForceArrow3D places the
 * arrow for a force's Fx at its rotated (Qy, Qz) position. AddForceDimPoints collects the same
 * positions under the same skip test, so the points match the arrows drawn.
 * PresentForces3DDimLines turns those points into horizontal and vertical dimension lines set back
 * from the section outline.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using CI.Common;
    using CI.Common.UnitConverters;
    using CI.SceneDrw2D;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.StructModel.Libraries.CrossSection;
    using CI.Geometry2D;
    using CI.Geometry3D;

    public static partial class ReinfSectionPresenter3D
    {
        #region Bar line

        /// <summary>
        /// Draws one line every 45 degrees around a circle of radius diameter/2 in the Y-Z plane,
        /// each running along X from 0 to len; e.g. t = 90 gives y = 0, z = diameter/2.
        /// </summary>
        private static Scene2D AddBarLines(double diameter, Color color, double len)
        {
            var scene = Scene.CreateScene2D();
            var pen = Scene.CreatePen(color, 0d);
            double dt = 45;
            // The tolerance stops the loop after 315, so no line at 360 duplicates the one at 0.
            for (double t = 0; t.IsLess(360, 1E-10); t += dt)
            {
                var y = diameter / 2d * Math.Cos(t / 180d * Math.PI);
                var z = diameter / 2d * Math.Sin(t / 180d * Math.PI);
                scene.AddItemLine(Scene.Pnt(0d, y, z), Scene.Pnt(len, y, z), pen);
            }
            return scene;
        }

        /// <summary>
        /// Same lines as the overload above, but each end is shifted by len.Y and len.Z, so the bar
        /// can run in any direction from its start.
        /// </summary>
        private static Scene2D AddBarLines(double diameter, Color color, Point3D len)
        {
            var scene = Scene.CreateScene2D();
            var pen = Scene.CreatePen(color, 0d);
            double dt = 45;
            for (double t = 0; t.IsLess(360, 1E-10); t += dt)
            {
                var y = diameter / 2d * Math.Cos(t / 180d * Math.PI);
                var z = diameter / 2d * Math.Sin(t / 180d * Math.PI);
                scene.AddItemLine(Scene.Pnt(0d, y, z), Scene.Pnt(len.X, y + len.Y, z + len.Z), pen);
            }
            return scene;
        }

        #endregion

        #region Forces
        
        private static void AddForceArrow3D(InternalForce force, double scale, Color color, string label, Scene2D scene, double lcsRotation)
        {
            // Forces with a NaN position or a near-zero Fx get no arrow; AddForceDimPoints uses
            // the same test.
            if (force == null || force.Qy.IsNaN() || force.Qz.IsNaN() || force.Fx.IsZero(1E-9)) return;
            var mtrx = new Matrix();
            // Matrix.RotateAt takes degrees, so the local-axes rotation given in radians is
            // converted.
            mtrx.RotateAt(lcsRotation * 180d / Math.PI, 0d, 0d);
            var frcCnv = Units.ForceConverter();
            var plCnv = Units.PLConverter();
            var unit = " " + plCnv.GetUnit(1d);
            label = label + " " + frcCnv.ConvertToString(force.Fx, 1d) + frcCnv.GetUnit(1d);

            // Tooltip text passed with the arrow, showing the position in plane-length units.
            string param = new[] { "Qy = ", plCnv.ConvertToString(force.Qy), unit, "\nQz = ", plCnv.ConvertToString(force.Qz), unit }.ConcatAll();

            // Arrow length is proportional to Fx, so a negative Fx gives an arrow pointing along
            // -X.
            var arrw = AddForceArrow3D(scale * force.Fx, color, label);
            if (arrw != null)
            {
                scene.AddItem(arrw, 1d, 0d, mtrx.Transform(Scene.Pnt(0d, force.Qy, force.Qz)), param);
            }
        }

        private static void AddForceDimPoints(InternalForce force, IList<Point> dimPoints)
        {
            if (force == null || force.Qy.IsNaN() || force.Qz.IsNaN() || force.Fx.IsZero(1E-9)) return;
            dimPoints.Add(new Point(force.Qy, force.Qz));
        }

        /// <summary>
        /// Draws a shaft to 0.75*len and a cone from there to len with base diameter 0.125*len;
        /// e.g. len = 4 puts the shaft end at 3, the tip at 4 and gives a base diameter of 0.5.
        /// </summary>
        private static Scene2D AddForceArrow3D(double len, Color color, string label)
        {
            const double coneHeightRatio = 0.25;
            const double coneDiameterRatio = 0.01;
            var scene = Scene.CreateScene2D();
            var arrw = Scene.CreateScene2D();
            var cone = Scene.CreateCone3D(coneHeightRatio * len / 2d, color, false, color);
            arrw.AddItem(cone, 1);
            var line = AddConeLines3D(coneHeightRatio * len / 2d, coneHeightRatio * len, color);
            arrw.AddItem(line, 1);
            scene.AddItemLine(new Point(), Scene.Pnt((1 - coneHeightRatio) * len, 0, 0), Scene.CreatePen(color, 0d));
            scene.AddItem(arrw, 1, 0, Scene.Pnt((1 - coneHeightRatio) * len, 0, 0));
            // These two diagonals mark the arrow's base with a cross of fixed half-size 0.01 that
            // does not scale with len.
            scene.AddItemLine(Scene.Pnt(0, -coneDiameterRatio, -coneDiameterRatio), Scene.Pnt(0, coneDiameterRatio, coneDiameterRatio), Scene.CreatePen(color, 0d));
            scene.AddItemLine(Scene.Pnt(0, -coneDiameterRatio, coneDiameterRatio), Scene.Pnt(0, coneDiameterRatio, -coneDiameterRatio), Scene.CreatePen(color, 0d));
            var txtLen = GetTextFont().CmFilter();
            // The label sits half a text height past the tip, aligned right for a positive len and
            // left for a negative one, so the text stays beyond the arrow's end on either side.
            scene.AddItemText(label, txtLen, Scene.Pnt(len.IsGreater(0d, 1E-10) ? len + txtLen / 2d : len - txtLen / 2d, 0d, 0d), 0d, len.IsGreater(0d, 1E-10) ? Scene2D.TextAlign.Right : Scene2D.TextAlign.Left, Scene.CreateFont(string.Empty, color));
            return scene;
        }

        /// <summary>
        /// Draws twelve lines, one every 30 degrees, from a circle at X = 0 to the apex (len, 0,
        /// 0), giving a wire cone.
        /// </summary>
        private static Scene2D AddConeLines3D(double diameter, double len, Color color)
        {
            var scene = Scene.CreateScene2D();
            var pen = Scene.CreatePen(color, 0d);
            double dt = 30;
            for (double t = 0; t.IsLess(360, 1E-10); t += dt)
            {
                var y = diameter / 2d * Math.Cos(t / 180d * Math.PI);
                var z = diameter / 2d * Math.Sin(t / 180d * Math.PI);
                scene.AddItemLine(Scene.Pnt(0d, y, z), Scene.Pnt(len, 0d, 0d), pen);
            }
            return scene;
        }

        /// <summary>
        /// Places dimension lines for the collected force points, first horizontal lines below the
        /// section and then vertical lines to its left.
        /// </summary>
        private static void PresentForces3DDimLines(IReinforcedSection reinfSection, IList<Point> dimPoints, Scene2D scene)
        {
            if (dimPoints.Count < 1) return;
            double max = 0d;
            bool first = true;
            foreach (var cmp in reinfSection.CrossSectionReference.CrossSection.Components)
            {
                double tmax = cmp.Geometry.Outline.Segments.OrderBy(s => s.P1.Y).FirstOrDefault().P1.Y;
                // The first component sets the running value; later ones keep the lowest Y, so
                // the result is the section's edge.
                max = first ? tmax : Math.Min(max, tmax);
                first = false;
            }
            // The horizontal dimension lines start one text height below the lowest outline point.
            double len = max - GetTextFont().CmFilter();
            var dp = len;
            var dn = dp;

            // Points with Y = 0 and the others keep separate offsets; the value
            // PresentForces3DLines returns through l is carried over to the next point in the same
            // group.
            foreach (var p in dimPoints.OrderByDescending(s => s.X))
            {
                double l = p.Y.IsEqual(0, 1E-10) ? dp : dn;
                PresentForces3DLines(p, new Point(), ref l, scene, true);
                dp = p.Y.IsEqual(0, 1E-10) ? l : dp;
                dn = p.Y.IsEqual(0, 1E-10) ? dn : l;
            }

            max = 0d;
            first = true;
            foreach (var cmp in reinfSection.CrossSectionReference.CrossSection.Components)
            {
                // Finds the leftmost outline start point over all components, in the same way as
                // the first loop.
                var p = cmp.Geometry.Outline.Segments.OrderBy(s => s.P1.X).FirstOrDefault().P1;
                max = first ? p.X : Math.Min(max, p.X);
                first = false;
            }
            len = max - GetTextFont().CmFilter();
            dp = len;
            dn = dp;

            foreach (var p in dimPoints.OrderByDescending(s => s.Y))
            {
                // Points with X = 0 and the others keep separate offsets, as in the horizontal
                // pass.
                double l = p.X.IsEqual(0, 1E-10) ? dp : dn;
                PresentForces3DVertLines(p, new Point(), ref l, scene, true);
                dp = p.X.IsEqual(0, 1E-10) ? l : dp;
                dn = p.X.IsEqual(0, 1E-10) ? dn : l;
            }
        }
        #endregion
    }
}
