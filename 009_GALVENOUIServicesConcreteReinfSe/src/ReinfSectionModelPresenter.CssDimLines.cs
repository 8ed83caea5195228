/*
 * Builds 2D scenes for a reinforced cross-section view. CreateSceneCssDimLines gathers horizontal
 * and vertical dimension polylines from force resultant points and from the section bounds. It
 * rotates them by the member angle and hands each direction to MemberDrwService as one
 * lines-and-arrows item. CreateMemberLabelScene stacks the concrete member's text labels downward.
 * Both read sizes from SetupPresenter.Default, and the dimension scene also depends on the flags
 * of the SetupPresenter passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry2D;
using CI.GiCL2D;
using GALVENO.GeomItemPresentation.Geometry2D.CrossSection2D;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using CI.Math._2D.Vector;
using GALVENO.Services.MemberData.Concrete.Gfrp;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// Returns an empty scene when neither ScDsnrStrain nor ScShowDimLine is set, because then
        /// both line lists stay empty and no item is added.
        /// </summary>
        public static Scene2D CreateSceneCssDimLines(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel,
             CI.Common.PlaneDeformation planeDef, CI.Common.InternalForce fc, CI.Common.InternalForce frt, CI.Common.InternalForce frc,
             CI.Common.InternalForce ftt, Rect2D cssBound, SetupPresenter setupPresent, double lcsRotation)
        {
            var scene = new Scene2D();

            // The angle is used as radians below. It is zero unless the local coordinate state is
            // on and a plane deformation exists, and in that case the matrix stays identity.
            double memberRotAngle = setupPresent.LcsState && planeDef != null ? -Geometry2DUtils.Box2Deg(planeDef.Kappa) : 0;

            Matrix matrRotDeg = new Matrix();
            // Matrix.Rotate takes degrees, hence the conversion from radians.
            matrRotDeg.Rotate(memberRotAngle * 180 / System.Math.PI);

            // These rotated section bounds set the extent of the dimension lines. The passed
            // cssBound only sets where the lines sit.
            Rect2D cssBound1 = reinfSect_to_Rect2DPresent(reinfSectModel, reinfSection).RotateAt(lcsRotation, -1);
            // Vertical lines are drawn at this X, one axis length inside the right edge of
            // cssBound.
            double shiftX = cssBound.MaxX - SetupPresenter.Default.ScAxsLength;

            // Horizontal lines go one axis length below the top when the curvature term is
            // nonzero, and one axis length above the bottom otherwise.
            double cssY = (planeDef != null && !MathOperations.IsEqual(Geometry2DUtils.Box2Deg(planeDef.Kappa), 0, 1e-10)) ? cssBound.MaxY - SetupPresenter.Default.ScAxsLength : cssBound.MinY + SetupPresenter.Default.ScAxsLength;

            // brokenLines holds the horizontal polylines and brokenLines1 the vertical ones. Each
            // becomes one scene item.
            List<Point[]> brokenLines = new List<Point[]>();
            List<Point[]> brokenLines1 = new List<Point[]>();
            Point[] axis;

            if (setupPresent.ScDsnrStrain)
            {
                IList<Point> navrRoundingPoints = new List<Point>();

                if (setupPresent.ScCssTension)
                {
                    // Each enabled flag appends the points of one resultant into the shared list
                    // through ref, so the list can mix points from up to four forces.
                    ConcreteResultsPresenter.findNavrPoints(fc, lcsRotation, ref navrRoundingPoints);
                }

                if (setupPresent.ScRebTension)
                {
                    ConcreteResultsPresenter.findNavrPoints(frt, lcsRotation, ref navrRoundingPoints);
                }

                if (setupPresent.ScRebCompresion)
                {
                    ConcreteResultsPresenter.findNavrPoints(frc, lcsRotation, ref navrRoundingPoints);
                }

                if (setupPresent.ScCssCompresion)
                {
                    ConcreteResultsPresenter.findNavrPoints(ftt, lcsRotation, ref navrRoundingPoints);
                }

                // Only points with positive X take part in the horizontal lines.
                List<Point> plisct = (from p in navrRoundingPoints where p.X > 0 select p).ToList();

                // Each pass removes one point, so the loop ends after one pass per point. The
                // points are taken from the largest X downward, and duplicates each give their own
                // line.
                while ((from p in plisct where p.X > 0 select p).Count() > 0)
                {
                    var axisPoints = new List<Point>();

                    if ((from p in plisct where p.X > 0 select p).Count() > 0)
                    {
                        Point endTemp = (from p in plisct where p.X > 0 select p).OrderBy(p => p.X).LastOrDefault();
                        axisPoints.Add(endTemp);
                        plisct.Remove(endTemp);
                    }

                    // The origin is the second vertex, so each line runs from the point back to
                    // zero.
                    axisPoints.Add(new Point());

                    if ((from p in plisct where p.X < 0 select p).Count() > 0)
                    {
                        Point endTemp = (from p in plisct where p.X < 0 select p).OrderBy(p => p.X).FirstOrDefault();
                        axisPoints.Add(endTemp);
                        plisct.Remove(endTemp);
                    }

                    if (axisPoints.Count() >= 2)
                    {
                        axis = new Point[axisPoints.Count()];
                        foreach (var t in axisPoints)
                        {
                            // Only the X of each point is kept, and the point is projected onto
                            // the horizontal line at cssY. For example, points with X 3 and 1 give
                            // the lines (3,cssY)-(0,cssY) and then (1,cssY)-(0,cssY), each rotated
                            // by the matrix.
                            axis[axisPoints.IndexOf(t)] = matrRotDeg.Transform(new Point(t.X, cssY));
                        }
                        brokenLines.Add(axis);
                    }
                }

                // Vertical counterpart: points with positive Y, taken from the largest Y downward,
                // are each projected onto the line at shiftX.
                List<Point> plist = (from p in navrRoundingPoints where p.Y > 0 select p).ToList();

                while ((from el in plist where el.Y > 0 select el).Count() > 0)
                {
                    var axisPointsX = new List<Point>();

                    if ((from p in plist where p.Y > 0 select p).Count() > 0)
                    {
                        Point endTemp = (from p in plist where p.Y > 0 select p).OrderBy(p => p.Y).LastOrDefault();
                        axisPointsX.Add(endTemp);
                        plist.Remove(endTemp);
                    }

                    axisPointsX.Add(new Point());

                    if ((from p in plist where p.Y < 0 select p).Count() > 0)
                    {
                        Point endTemp = (from p in plist where p.Y < 0 select p).OrderBy(p => p.Y).FirstOrDefault();
                        axisPointsX.Add(endTemp);
                        plist.Remove(endTemp);
                    }

                    if (axisPointsX.Count() >= 2)
                    {
                        axis = new Point[axisPointsX.Count()];
                        foreach (var t in axisPointsX)
                        {
                            axis[axisPointsX.IndexOf(t)] = matrRotDeg.Transform(new Point(shiftX, t.Y));
                        }
                        brokenLines1.Add(axis);
                    }
                }
            }

            if (setupPresent.ScShowDimLine)
            {
                // Three-vertex line through zero across the full rotated section width, so the
                // origin splits it into two dimension segments.
                axis = new Point[3];
                axis[0] = matrRotDeg.Transform(new Point(cssBound1.MaxX, cssY));
                axis[1] = matrRotDeg.Transform(new Point(0, cssY));
                axis[2] = matrRotDeg.Transform(new Point(cssBound1.MinX, cssY));
                brokenLines.Add(axis);

                Point[] axis1;
                // Plain end-to-end segment over the same width, added next to the split one.
                axis1 = new Point[2];
                axis1[0] = axis[0];
                axis1[1] = axis[2];
                brokenLines.Add(axis1);

                Point[] axisY;
                // Same pair of lines for the section height at shiftX.
                axisY = new Point[3];
                axisY[0] = matrRotDeg.Transform(new Point(shiftX, cssBound1.MaxY));
                axisY[1] = matrRotDeg.Transform(new Point(shiftX, 0));
                axisY[2] = matrRotDeg.Transform(new Point(shiftX, cssBound1.MinY));
                brokenLines1.Add(axisY);
                Point[] axisY1;
                axisY1 = new Point[2];
                axisY1[0] = axisY[0];
                axisY1[1] = axisY[2];
                brokenLines1.Add(axisY1);
            }

            if (brokenLines.Count > 0)
            {
                // Copies the list into a jagged array in list order. brLn[0][0] below is always
                // valid, because every added polyline has at least two vertices.
                var brLn = new Point[brokenLines.Count][];
                foreach (var t in brokenLines)
                {
                    brLn[brokenLines.IndexOf(t)] = t;
                }

                // Converted to degrees for the drawing call, and zero when the local coordinate
                // state is off.
                var yAngle = setupPresent.LcsState ? memberRotAngle * 180 / System.Math.PI : 0;

                // When the horizontal line sits on Y zero the angle is turned by 180 degrees.
                yAngle = MathOperations.IsEqual(cssY, 0, 1e-10) ? yAngle + 180 : yAngle;

                // The first vertex of the first polyline serves as the anchor point.
                MemberDrwService.AddLinesAndArrowsItem(brLn, brLn[0][0], yAngle, scene, setupPresent.ScAxsCenter.ColorData, null, 0, null, false);
            }

            if (brokenLines1.Count > 0)
            {
                var brLn = new Point[brokenLines1.Count][];
                foreach (var t in brokenLines1)
                {
                    brLn[brokenLines1.IndexOf(t)] = t;
                }

                var yAngle = setupPresent.LcsState ? memberRotAngle * 180 / System.Math.PI : 0;
                // Vertical items are offset by -90 degrees. An angle close to zero, tested after
                // Rad2Deg with tolerance 0.1, snaps to exactly -90, so no rotation gives -90.
                yAngle = MathOperations.IsEqual(Geometry2DUtils.Rad2Deg(yAngle), 0, 0.1) ? -90 : (yAngle - 90);

                MemberDrwService.AddLinesAndArrowsItem(brLn, brLn[0][0], yAngle, scene, setupPresent.ScAxsCenter.ColorData, null, 0, null, false);
            }

            return scene;
        }

        /// <summary>
        /// Stacks labels downward from the origin, one line per step. The exposure class line is
        /// added only for Ec2 members, and the concrete class line is always added last.
        /// </summary>
        private static Scene2D CreateMemberLabelScene(IConcreteMemberData myConcrSection)
        {
            var scene = new Scene2D();
            double cumHgt = 0;
            double axsTxtSz = SetupPresenter.Default.ScTxtSize;
            // Line spacing is 1.2 times the text size. For example, size 10 gives a step of 12, so
            // the labels sit at Y -12 and -24.
            double axsStep = axsTxtSz * 1.2;

            if (myConcrSection is IConcreteMemberDataEc2)
            {
                IExposureClassesDataEc2 expoClass = (myConcrSection as IConcreteMemberDataEc2).ExposureClasses;
                // The assignment inside the argument moves cumHgt down before each label is
                // placed, so the first label already sits one step below zero.
                scene.AddTextItem(Assets.Texts.ec2_unit_ExposureClass + "" + expoClass.Name,
                    axsTxtSz, new Point(0, cumHgt = cumHgt - axsStep), 0, Scene2D.TextAlign.BaselineLeft, null, null);
            }

            scene.AddTextItem(Assets.Texts.common_unit_Unit_Concrete + "" + myConcrSection.ConcreteClass,
                axsTxtSz, new Point(0, cumHgt = cumHgt - axsStep), 0, Scene2D.TextAlign.BaselineLeft, null, null);

            return scene;
        }
    }
}
