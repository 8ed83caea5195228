/*
 * Draws the reinforcement rows of a concrete section as a 2D scene and defines plain data holders
 * for bar layouts. BuildRebarScene crops the section outline once. It then places a rotated copy
 * of that outline at successive row positions and draws a line through each one. It steps by the
 * spacing between two reference rows, first in one direction and then in the other, until the
 * rotation helper returns fewer than two points. The farthest crossing at centroid height gets an
 * angle dimension. BarLayoutBase holds size, material, count and position, and BarDetail and
 * ExtendedBarRow each extend it with their own fields.
 */
using CI.Common.MaterialData;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.Math;
using CI.Math.Geometry;
using GALVENO.Services.BasicTypesCD;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.Service;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.ConcreteResultsTensionStiffening;
using GALVENO.Services.ConcreteResultsTensionStiffening.Service;
using CI.SceneDrw2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using static CI.SceneDrw2D.Scene2D;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// Create a scene representing a symmetric layer of reinforcement bars per x axis or rows of bars
        /// </summary>
        static private Scene2D BuildRebarScene(IPolyLine2D concSection, IList<Point> reinfRows, double fi, SetupPresenter reinfSectionSetupPre)
        {
            // With no rows or no outline the method returns null rather than an empty scene, so
            // callers must check for null.
            if (reinfRows is null || concSection is null)
                return null;

            var sceneOutput = new Scene2D();
            var wirePen = new Scene2D.Pen(System.Windows.Media.Colors.Black, 0d);
            wirePen.SetScaleEffect(-0.0005);

            var concOrigCntr = concSection.Centroid();
            // The reference rows are the first row point right of the centroid and the first one
            // left of it. If no point matches, FirstOrDefault yields the default Point (0,0). For
            // example, rows at (5,10) and (-5,14) give a barDist of 4.
            Point pregionCenterRow = reinfRows.FirstOrDefault(p => p.X > concOrigCntr.X);
            Point tmpPRegCtr = reinfRows.FirstOrDefault(p => p.X < concOrigCntr.X);
            double barDist = tmpPRegCtr.Y - pregionCenterRow.Y;
            Vector rotAngle = Vector.FromAngle(fi);

            // Crop reference section
            var cropHelper = new PolyLine2DDiscretizator();
            IPolygon2D concSectionCrop = new Polygon2D();
            // The cropped outline is computed once and then copied for every rotation, so each
            // step starts from the same unrotated shape.
            cropHelper.ClippingPolyline(concSection, ref concSectionCrop);

            List<Point> transformedIntersect = ModelHelpers.Vector2DOperations.RotatePtList(new List<Point>(concSectionCrop as List<Point>),
                true, new Point(pregionCenterRow.X, pregionCenterRow.Y), rotAngle);
            Point sectPos = new Point(pregionCenterRow.X, pregionCenterRow.Y);
            double yPosBearing = double.NaN;

            // This loop stops only when the rotation helper returns null or fewer than two points,
            // or when the spacing is zero.
            while (transformedIntersect != null && transformedIntersect.Count >= 2)
            {
                Point from = transformedIntersect[0];
                // Find returns the first point that differs from the first one. If every point is
                // equal it yields the default Point, and the Contains check then skips drawing
                // unless (0,0) is itself in the list.
                Point to = transformedIntersect.Find(p => p != from);
                if (transformedIntersect.Contains(to))
                {
                    var l = Scene2D.Add(sceneOutput, from, to, wirePen);
                    // The X value is taken only when exactly one point lies at the centroid
                    // height. Across all rows the largest such X is kept as the dimension anchor.
                    if (transformedIntersect.Count(p => p.Y == concOrigCntr.Y) == 1)
                    {//extreme rows get measures
                        if (!double.IsNaN(yPosBearing))
                            yPosBearing = System.Math.Max(yPosBearing, transformedIntersect.Find(p => p.Y == concOrigCntr.Y).X);
                        else
                            yPosBearing = transformedIntersect.Find(p => p.Y == concOrigCntr.Y).X;
                    }
                }
                // A zero spacing would never move the row position, so the loop stops after
                // drawing the reference row once.
                if (barDist == 0)
                    break;
                sectPos.Y += barDist;
                transformedIntersect = ModelHelpers.Vector2DOperations.RotatePtList(new List<Point>(concSectionCrop as List<Point>),
                    true, new Point(sectPos.X, sectPos.Y), rotAngle);
            }
            // The second pass starts one step back from the reference row, so the reference row is
            // not drawn twice. It then walks in the opposite direction.
            sectPos = new Point(pregionCenterRow.X, pregionCenterRow.Y - barDist);
            transformedIntersect = ModelHelpers.Vector2DOperations.RotatePtList(new List<Point>(concSectionCrop as List<Point>),
                true, new Point(sectPos.X, sectPos.Y), rotAngle);
            while (barDist != 0 && transformedIntersect != null && transformedIntersect.Count >= 2)
            {
                Point from = transformedIntersect[0];
                Point to = transformedIntersect.Find(p => p != from);
                if (transformedIntersect.Contains(to))
                {
                    Scene2D.Add(sceneOutput, from, to, wirePen);
                }
                sectPos.Y -= barDist;
                transformedIntersect = ModelHelpers.Vector2DOperations.RotatePtList(new List<Point>(concSectionCrop as List<Point>),
                    true, new Point(sectPos.X, sectPos.Y), rotAngle);
            }

            // The dimension is added only if some row in the first pass crossed the centroid
            // height exactly once.
            if (!double.IsNaN(yPosBearing))
            {
                Scene2D.DimPattern dimPattern = Scene2D.DimPattern.Default(Scene2D.Pen.Default, Scene2D.FontPattern.Default);
                // A 9-point font size is converted to millimetres and truncated to a short.
                dimPattern.SetFontSize((short)(9.0.Convert(UnitsEnum.Point, UnitsEnum.Milimeter)));
                dimPattern.SetDimLinearShape(DimLinearShape.Horizontal);
                double realAng = reinfSectionSetupPre.ReinforcingBarWiring.Angle.ToDegrees();
                // For a vertical wiring angle, the degree value shown is negated.
                if (reinfSectionSetupPre.ReinforcingBarWiring.Angle.IsVertical())
                    realAng *= -1;

                // The arc starts at the bearing point and runs to a point 0.15 to its right,
                // sweeping the angle fi.
                var dimPosRef = Scene2D.Add(sceneOutput, new Arc2D(new Point(yPosBearing, concOrigCntr.Y),
    new Point(yPosBearing + 0.15, concOrigCntr.Y), fi), realAng, DimAlign.Side, dimPattern);
            }

            return sceneOutput;
        }

        /// <summary>
        /// Mutable holder for one bar layout; the constructor copies its arguments without checking
        /// them.
        /// </summary>
        internal class BarLayoutBase
        {
            private double diameter;
            private string material;
            private int numBars;
            private double zElevation;
            private double ypos;

            internal BarLayoutBase(double diameter, string material, int numBars, double zElevation, double ypos)
            {
                Diameter = diameter;
                Material = material;
                NumBars = numBars;
                ZElevation = zElevation;
                Ypos = ypos;
            }

            internal double Diameter
            {
                get { return diameter; }
                set { diameter = value; }
            }

            internal string Material
            {
                get { return material; }
                set { material = value; }
            }

            internal int NumBars
            {
                get { return numBars; }
                set { numBars = value; }
            }

            internal double ZElevation
            {
                get { return zElevation; }
                set { zElevation = value; }
            }

            internal double Ypos
            {
                get { return ypos; }
                set { ypos = value; }
            }
        }

        /// <summary>
        /// The wire count, wire diameter and wire area are not set by the constructor. They stay
        /// zero until assigned.
        /// </summary>
        internal class BarDetail : BarLayoutBase
        {
            private int numWires;
            private double diamWire;
            private double areaWire;

            internal BarDetail(double diameter, string material, int numBars, double zElevation, double ypos)
                : base(diameter, material, numBars, zElevation, ypos)
            {
            }

            internal int NumWires
            {
                get { return numWires; }
                set { numWires = value; }
            }

            internal double DiamWire
            {
                get { return diamWire; }
                set { diamWire = value; }
            }

            internal double AreaWire
            {
                get { return areaWire; }
                set { areaWire = value; }
            }
        }

        /// <summary>
        /// Adds two inclination values, set by the constructor alongside the base layout data.
        /// </summary>
        internal class ExtendedBarRow : BarLayoutBase
        {
            private double inclXZ;
            private double inclYZ;

            internal ExtendedBarRow(double diameter, string material, int numBars, double zElevation, double ypos, double inclXZ, double inclYZ)
                : base(diameter, material, numBars, zElevation, ypos)
            {
                InclXZ = inclXZ;
                InclYZ = inclYZ;
            }

            internal double InclXZ
            {
                get { return inclXZ; }
                set { inclXZ = value; }
            }

            internal double InclYZ
            {
                get { return inclYZ; }
                set { inclYZ = value; }
            }
        }
    }
}
