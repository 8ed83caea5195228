/*
 * Draws a schematic, projected 3D sketch of a two-way slab onto a 2D scene. The sketch has a blue
 * direction arrow with an arc and a unit label, a cut strip of the slab filled with the slab setup
 * colour, load and thickness markers labelled q and h, and green layer arrows and an R bracket for
 * the reinforcement. Every position comes from one base length LenX and one fixed angle, and
 * ProjectPoint turns each 3D point into a scene point. A null section or one with no
 * reinforcements only clears the scene.
 */
using CI.Geometry3D;
using CI.GiCL2D;
using GALVENO.Presentation.Report.Dimensions;
using CI.Presentation2D.CrossSectionPresentation;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.States2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.ServicePresenter.ConstructorTest.Forces3DFactory;
using GALVENO.UI.Services.Concrete.SceneDrw2D;
using GALVENO.UI.Services.Concrete.Setup;
using GALVENO.UI.Services.Concrete.StatesModels;
using GALVENO.UI.Services.Concrete.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection {
    public static partial class ReinfSectionPresenter3D {
        /// <summary>
        /// Everything is drawn from the single base length x and the section thickness H; none of
        /// the geometry reads the two-way slab type or the setup presenter.
        /// </summary>
        public static void PresentDirectionTwoWaySlab(IReinforcedSection reinfSection,
                                             Scene2D scene,
                                             SetupPresenter setupPresenter,
                                             TwoWaySlabType twoWaySlabType) {
            // This early exit clears the scene, with no fill, so a stale sketch is not left when
            // there is nothing to show.
            if (reinfSection == null || !reinfSection.Reinforcements.Any()) {
                PresenterScene2DHelper.ClearAndUpdateScene(scene, fillDraw: false);
                return;
            }

            // Called before any item is added to the scene, so that every later add uses the state
            // it prepares from the section.
            ReinforcedSectionPresenter.PrepareProportion(reinfSection, scene);

            var lineWidth = 0.01d;
            Scene2D.Pen mainPen = PresenterPenHelper.CreateMarkupPen(ColorHelper.DrawBlack(), lineWidth);
            Scene2D.Pen dashPen = PresenterPenHelper.CreateMarkupPen(ColorHelper.DrawDarkGray(), lineWidth);
            Scene2D.Pen boldPen = PresenterPenHelper.CreateMarkupPen(ColorHelper.DrawRed(), lineWidth);

            // l_y is used as the size of every arrow head and, halved, as the length of the R
            // bracket ticks; if x is 1 it is about 0.333.
            double x = LenX;
            double l_y = x / 3d;
            double lineOffset = 0.1d;

            // The plate outline goes in first, so the markup added after it belongs to the same
            // scene.
            PresentSlabPlate(scene, mainPen, dashPen, boldPen, x, l_y, lineOffset);

            System.Windows.Media.Color blueColor = ColorHelper.DrawBlue();
            System.Windows.Media.Color greenColor = ColorHelper.DrawGreen();
            Scene2D.Pen bluePen = PresenterPenHelper.CreateMarkupPen(blueColor, lineWidth);

            // The angle is π/8 radians (22.5 degrees) and sets the direction of every in-plane
            // arrow and axis below.
            var arrowAngle = 0.39269908169872414;

            double arrowLen = x * 2d;

            Scene2D.Pen ticDotPen = PresenterPenHelper.CreateMarkupPen(blueColor, 0d);
            ticDotPen.SetLineDashPattern(0.04, 0.5);

            // The direction arrow starts at (1, 1, 0) and runs back along the angle by arrowLen =
            // 2x; if x is 1, it ends near (1 − 1.848, 1 − 0.765).
            ScenePresenterHelper.DrawArrowLine(new Point3D(1d, 1d, 0d), new Point3D(1d - arrowLen * Math.Cos(arrowAngle), 1d - arrowLen * Math.Sin(arrowAngle), 0d), scene, bluePen);

            ISceneItem tL = scene.AddSymbol(ScenePresenterHelper.CreateArrowHead(l_y, new Point3D(Math.Cos(arrowAngle), Math.Sin(arrowAngle), 0d), bluePen), 1d, 0d, ProjectPoint(1d - arrowLen * Math.Cos(arrowAngle), 1d - arrowLen * Math.Sin(arrowAngle), 0d), "", null, "");

            // The arc starts 0.7x below the arrow start, ends x back along the arrow and uses x as
            // its radius; it is labelled with the current length unit.
            ISceneItem arc = scene.AddPath(new Arc2D(ProjectPoint(1d, 1d - 0.7d * x, 0d), ProjectPoint(1d - x * Math.Cos(arrowAngle), 1d - x * Math.Sin(arrowAngle), 0d), x, false), bluePen, null);
            ISceneItem w = scene.AddTextLabel(Unit.Length.UnitLabel, lineOffset, ProjectPoint(0.8, 0.65, 0d), 0d, Scene2D.TextAlign.BottomLeft, new Scene2DLabelAttributes(string.Empty, PresenterPenHelper.GetColor(bluePen), Scene2D.FontStyle.Regular, null), null);

            Scene2D.Pen whitePen = PresenterPenHelper.CreateMarkupPen(blueColor, 0d);
            IRegion2D region2D = reinfSection.Region2D;
            double thickness_h = reinfSection.H;

            // Centre of the cut strip, 2.5 × arrowLen back along the direction; if x is 1 this is
            // 5 units, about (−3.62, −0.91).
            Point3D startMidlePoint = new Point3D(1d - 2.5 * arrowLen * Math.Cos(arrowAngle), 1d - 2.5 * arrowLen * Math.Sin(arrowAngle), 0d);

            List<System.Windows.Point> arrowPointList = new List<System.Windows.Point>();
            // The four corners form a rectangle across the direction: ±0.5 along the perpendicular
            // (angle + π/2) and ±h/2 in height, so the strip is 1 unit wide and exactly H tall.
            arrowPointList.Add(ProjectPoint(startMidlePoint.X - 0.5 * Math.Cos(arrowAngle + Math.PI / 2d), startMidlePoint.Y - 0.5 * Math.Sin(arrowAngle + Math.PI / 2d), thickness_h / 2d));
            arrowPointList.Add(ProjectPoint(startMidlePoint.X + 0.5 * Math.Cos(arrowAngle + Math.PI / 2d), startMidlePoint.Y + 0.5 * Math.Sin(arrowAngle + Math.PI / 2d), thickness_h / 2d));
            arrowPointList.Add(ProjectPoint(startMidlePoint.X + 0.5 * Math.Cos(arrowAngle + Math.PI / 2d), startMidlePoint.Y + 0.5 * Math.Sin(arrowAngle + Math.PI / 2d), -thickness_h / 2d));
            arrowPointList.Add(ProjectPoint(startMidlePoint.X - 0.5 * Math.Cos(arrowAngle + Math.PI / 2d), startMidlePoint.Y - 0.5 * Math.Sin(arrowAngle + Math.PI / 2d), -thickness_h / 2d));

            var scale = Math.Max(ReinfMarkupSceneBuilder.GetThickness(ReinfMarkupSceneBuilder.GetSlabSetup()) / 1000d, 0d);

            // The strip is filled with the colour of the slab setup, and its outline is drawn with
            // a zero-width blue pen.
            Scene2D.Brush brushArrow = new Scene2D.Brush(PresenterHelper.GetColor(ReinfMarkupSceneBuilder.GetSlabSetup()));
            var arrowPath = new Path2D(arrowPointList, true, null);
            var arrow = scene.Add(arrowPath, whitePen, brushArrow, null);

            // The dotted axis runs 3.3 × arrowLen, past the strip centre at 2.5 × arrowLen, so it
            // goes through the cut.
            double slightArrowLineLen = 3.3d * arrowLen;
            ScenePresenterHelper.DrawArrowLine(new Point3D(1d, 1d, 0d), new Point3D(1d - slightArrowLineLen * Math.Cos(arrowAngle), 1d - slightArrowLineLen * Math.Sin(arrowAngle), 0d), scene, ticDotPen);
            // The vertical dotted line spans −H to +H, twice the strip height, so it sticks out
            // above and below the rectangle.
            ScenePresenterHelper.DrawArrowLine(new Point3D(startMidlePoint.X, startMidlePoint.Y, -thickness_h), new Point3D(startMidlePoint.X, startMidlePoint.Y, thickness_h), scene, ticDotPen);
            // These two lines start 0.6 out on opposite sides of the centre, just past the 0.5
            // half-width, and meet at the centre.
            ScenePresenterHelper.DrawArrowLine(new Point3D(startMidlePoint.X - 0.6 * Math.Cos(arrowAngle + Math.PI / 2d), startMidlePoint.Y - 0.6 * Math.Sin(arrowAngle + Math.PI / 2d), 0d), startMidlePoint, scene, ticDotPen);
            ScenePresenterHelper.DrawArrowLine(new Point3D(startMidlePoint.X - 0.6 * Math.Cos(arrowAngle - Math.PI / 2d), startMidlePoint.Y - 0.6 * Math.Sin(arrowAngle - Math.PI / 2d), 0d), startMidlePoint, scene, ticDotPen);

            var qLen = 1d;
            // The load arrow runs 1.5x back along the direction from the strip centre, and the q
            // label sits at its tip.
            Point3D qLineP2 = new Point3D(startMidlePoint.X - qLen * x * Math.Cos(arrowAngle) * 1.5, startMidlePoint.Y - qLen * x * Math.Sin(arrowAngle) * 1.5, 0d);
            ScenePresenterHelper.DrawArrowLine(startMidlePoint, qLineP2, scene, bluePen);
            ISceneItem qArrow = scene.AddSymbol(ScenePresenterHelper.CreateArrowHead(l_y, new Point3D(Math.Cos(arrowAngle), Math.Sin(arrowAngle), 0d), bluePen), 1d, 0d, ProjectPoint(qLineP2.X, qLineP2.Y, qLineP2.Z), "", null, "");
            var q = scene.AddTextLabel("q", lineOffset, ProjectPoint(qLineP2.X, qLineP2.Y, qLineP2.Z), 0d, Scene2D.TextAlign.BottomRight, new Scene2DLabelAttributes(string.Empty, PresenterPenHelper.GetColor(bluePen), Scene2D.FontStyle.Regular, null), null);

            // The thickness mark is placed at the strip centre, and the h label is shifted x/4 in
            // plan and raised by x/2.
            ISceneItem thicknessMark = scene.AddSymbol(ScenePresenterHelper.CreateDimensionMark(-x / 2d, ScenePresenterHelper.GetDirection(1, 0d), bluePen, false), 1d, 0d, ProjectPoint(startMidlePoint.X, startMidlePoint.Y, 0d), "", null, "");
            scene.AddTextLabel(DimensionSceneBuilderHelper.GetLabelH(), lineOffset, ProjectPoint(startMidlePoint.X - x / 4d, startMidlePoint.Y, x / 2d), 0d, Scene2D.TextAlign.MiddleLeft, new Scene2DLabelAttributes(string.Empty, PresenterPenHelper.GetColor(bluePen), Scene2D.FontStyle.Regular, null), null);

            // This vertical arrow rises x above the centre; its head gets the downward direction
            // (0, 0, −1).
            Point3D thickness_h_Top = new Point3D(startMidlePoint.X, startMidlePoint.Y, qLen * x);
            ScenePresenterHelper.DrawArrowLine(startMidlePoint, thickness_h_Top, scene, bluePen);
            scene.AddSymbol(ScenePresenterHelper.CreateArrowHead(l_y, new Point3D(0d, 0d, -1d), bluePen), 1d, 0d, ProjectPoint(thickness_h_Top.X, thickness_h_Top.Y, thickness_h_Top.Z), "", null, "");
            var labelb = scene.AddTextLabel("h", lineOffset, ProjectPoint(thickness_h_Top.X, thickness_h_Top.Y, thickness_h_Top.Z), 0d, Scene2D.TextAlign.MiddleRight, new Scene2DLabelAttributes(string.Empty, PresenterPenHelper.GetColor(bluePen), Scene2D.FontStyle.Regular, null), null);

            // Both green pens have the same colour and width; only the dash pattern tells the
            // layer lines apart from the solid arrow heads and bracket.
            Scene2D.Pen reinfPen = PresenterPenHelper.CreateMarkupPen(greenColor, lineWidth);
            Scene2D.Pen reinfDashPen = PresenterPenHelper.CreateMarkupPen(greenColor, lineWidth);
            reinfDashPen.SetLineDash(0.05);

            // The x-index layer sits at 80 % of the half thickness above mid-plane and runs 2x
            // back along the direction.
            Point3D lTopPoint = new Point3D(startMidlePoint.X - 2d * qLen * x * Math.Cos(arrowAngle), startMidlePoint.Y - 2d * qLen * x * Math.Sin(arrowAngle), 0.8 * thickness_h / 2d);
            ScenePresenterHelper.DrawArrowLine(new Point3D(startMidlePoint.X, startMidlePoint.Y, 0.8 * thickness_h / 2d), lTopPoint, scene, reinfDashPen);
            ISceneItem lTopArrow = scene.AddSymbol(ScenePresenterHelper.CreateArrowHead(l_y, new Point3D(Math.Cos(arrowAngle), Math.Sin(arrowAngle), 0d), reinfPen), 1d, 0d, ProjectPoint(lTopPoint.X, lTopPoint.Y, lTopPoint.Z), "", null, "");
            scene.AddTextLabel("l" + DimensionSceneBuilderHelper.GetIndexX(), lineOffset, ProjectPoint(lTopPoint.X, lTopPoint.Y, lTopPoint.Z), 0d, Scene2D.TextAlign.TopLeft, new Scene2DLabelAttributes(string.Empty, PresenterPenHelper.GetColor(reinfPen), Scene2D.FontStyle.Regular, null), null);

            // The y-index layer mirrors it at −80 % of the half thickness but runs x forward, and
            // its head is turned by π to match.
            Point3D lBottomPoint = new Point3D(startMidlePoint.X + qLen * x * Math.Cos(arrowAngle), startMidlePoint.Y + qLen * x * Math.Sin(arrowAngle), -0.8 * thickness_h / 2d);
            ScenePresenterHelper.DrawArrowLine(new Point3D(startMidlePoint.X, startMidlePoint.Y, -0.8 * thickness_h / 2d), lBottomPoint, scene, reinfDashPen);
            scene.AddSymbol(ScenePresenterHelper.CreateArrowHead(l_y, new Point3D(Math.Cos(arrowAngle + Math.PI), Math.Sin(arrowAngle + Math.PI), 0d), reinfPen), 1d, 0d, ProjectPoint(lBottomPoint.X, lBottomPoint.Y, lBottomPoint.Z), "", null, "");
            scene.AddTextLabel("l" + DimensionSceneBuilderHelper.GetIndexY(), lineOffset, ProjectPoint(lBottomPoint.X, lBottomPoint.Y, lBottomPoint.Z), 0d, Scene2D.TextAlign.MiddleRight, new Scene2DLabelAttributes(string.Empty, PresenterPenHelper.GetColor(reinfPen), Scene2D.FontStyle.Regular, null), null);

            // cos(angle − π/2) = sin(angle), so point 1 lies x out on the +π/2 side; if x is 1
            // that is 0.5 past the strip edge, and point 2 is 0.08 nearer the strip.
            Point3D lLinePoint1 = new Point3D(startMidlePoint.X - x * Math.Cos(arrowAngle - Math.PI / 2d), startMidlePoint.Y - x * Math.Sin(arrowAngle - Math.PI / 2d), 0d);
            Point3D lLinePoint2 = new Point3D(startMidlePoint.X - (x - 0.08) * Math.Cos(arrowAngle - Math.PI / 2d), startMidlePoint.Y - (x - 0.08) * Math.Sin(arrowAngle - Math.PI / 2d), 0d);

            // A C-shaped bracket: a vertical bar between the two layer levels at point 1, with
            // short legs at each level back toward the strip.
            ScenePresenterHelper.DrawArrowLine(new Point3D(lLinePoint1.X, lLinePoint1.Y, -0.8 * thickness_h / 2d), new Point3D(lLinePoint1.X, lLinePoint1.Y, 0.8 * thickness_h / 2d), scene, reinfPen);
            ScenePresenterHelper.DrawArrowLine(new Point3D(lLinePoint1.X, lLinePoint1.Y, -0.8 * thickness_h / 2d), new Point3D(lLinePoint2.X, lLinePoint2.Y, -0.8 * thickness_h / 2d), scene, reinfPen);
            ScenePresenterHelper.DrawArrowLine(new Point3D(lLinePoint1.X, lLinePoint1.Y, 0.8 * thickness_h / 2d), new Point3D(lLinePoint2.X, lLinePoint2.Y, 0.8 * thickness_h / 2d), scene, reinfPen);

            // Ticks of length l_y/2 at 90° and 270° mark the top and bottom ends of the bracket
            // bar.
            ISceneItem topMark = scene.AddSymbol(new Line2D(l_y / 2d, 90d, reinfPen), 1d, 0d, ProjectPoint(lLinePoint1.X, lLinePoint1.Y, 0.8 * thickness_h / 2d), "", null, "");
            scene.AddSymbol(new Line2D(l_y / 2d, 270d, reinfPen), 1d, 0d, ProjectPoint(lLinePoint1.X, lLinePoint1.Y, -0.8 * thickness_h / 2d), "", null, "");

            // The R label is placed at point 2 at mid-plane height, because its Z is 0, and not at
            // either layer level.
            var RAxisName = scene.AddTextLabel("R", lineOffset, ProjectPoint(lLinePoint2.X, lLinePoint2.Y, lLinePoint2.Z), 0d, Scene2D.TextAlign.Left, new Scene2DLabelAttributes(string.Empty, PresenterPenHelper.GetColor(reinfPen), Scene2D.FontStyle.Regular, null), null);
        }
    }
}
