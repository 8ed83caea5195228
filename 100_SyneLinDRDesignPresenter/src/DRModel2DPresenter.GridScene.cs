/*
 * Builds 2D scenes for the design presenter: a coordinate grid over a visible rectangle, and the
 * layout of a line support's symbols. GridScene snaps the rectangle's edges to multiples of the
 * grid step. It draws main lines with converted value labels, gives the axis line an arrow and a
 * letter, and adds half-step lines with a thinner pen. BuildLineSupportScene gets one symbol from
 * BuildLineOnlySupport and chooses from the support's flags and direction whether to repeat it
 * along the line between two corner points or place it once. Each method fills a new Scene2D
 * through AddSegment, AddText and AddSymbol.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.Presentation2D;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Returns a grid whose main lines lie on multiples of distMainGrid and whose extra lines
        /// lie halfway between them, spanning the rectangle given by leftBottom and rightTop;
        /// distMainGrid is expected to be positive, since every loop below advances by it.
        /// </summary>
        public static Scene2D GridScene(
            Matrix matrixScale,
            Point leftBottom,
            Point rightTop,
            double distMainGrid)
        {
            // Snap the left edge to a multiple of the step, then step left until the first line is
            // at or left of the edge. With edge 3.4 and step 1 this gives 3.
            double firstX = Math.Round(leftBottom.X / distMainGrid, 0) * distMainGrid;
            // Tolerance 1e-10 keeps a line that already sits on the edge from being stepped past
            // by rounding noise.
            while (ICommon.LT(leftBottom.X, firstX, 1e-10))
            {
                firstX = firstX - distMainGrid;
            }

            // When the main line is exactly on the edge, the half line goes half a step outside
            // it; otherwise it goes half a step inside.
            double firstLei = ICommon.EQ(firstX, leftBottom.X, 1e-6) ?
                firstX - distMainGrid / 2 : firstX + distMainGrid / 2;
            // Moves the first main line one step right when the half line still fits inside the
            // edge. With edge 3.6 and step 1: firstX is 3 and firstLei is 3.5, which is at or left
            // of 3.6, so firstX becomes 4. With edge 3.4, firstLei 3.5 is right of the edge and
            // firstX stays 3.
            if (ICommon.LE(firstLei, leftBottom.X, 1e-6) && ICommon.LT(firstX, firstLei, 1e-6))
            {
                firstX = firstX + distMainGrid;
            }

            // Mirrors the left-edge logic for the right edge: round, then step right until the
            // line is at or beyond rightTop.X.
            double right = Math.Round(rightTop.X / distMainGrid, 0) * distMainGrid;
            while (ICommon.GT(rightTop.X, right, 1e-10))
            {
                right = right + distMainGrid;
            }

            double rightLei = ICommon.EQ(right, rightTop.X, 1e-6) ?
                right + distMainGrid / 2 : right - distMainGrid / 2;
            // With rightTop.X 7.4 and step 1: right becomes 8 and rightLei 7.5, so right drops
            // back to 7 and the half line at 7.5 marks the outer end.
            if (ICommon.GE(rightLei, rightTop.X, 1e-6))
            {
                if (ICommon.GT(right, rightLei, 1e-6))
                {
                    right = right - distMainGrid;
                }
            }

            // fisirstY is the top bound and follows the same rules as right, applied to
            // rightTop.Y.
            double fisirstY = Math.Round(rightTop.Y / distMainGrid, 0) * distMainGrid;
            while (ICommon.GT(rightTop.Y, fisirstY, 1e-10))
            {
                fisirstY = fisirstY + distMainGrid;
            }

            double firstXLei = ICommon.EQ(fisirstY, rightTop.Y, 1e-6) ?
                fisirstY + distMainGrid / 2 : fisirstY - distMainGrid / 2;
            if (ICommon.GE(firstXLei, rightTop.Y, 1e-6))
            {
                if (ICommon.GT(fisirstY, firstXLei, 1e-6))
                {
                    fisirstY = fisirstY - distMainGrid;
                }
            }

            // bottomY is the bottom bound and follows the same rules as firstX, applied to
            // leftBottom.Y.
            double bottomY = Math.Round(leftBottom.Y / distMainGrid, 0) * distMainGrid;
            while (ICommon.LT(leftBottom.Y, bottomY, 1e-10))
            {
                bottomY = bottomY - distMainGrid;
            }

            double bottomLei = ICommon.EQ(bottomY, leftBottom.Y, 1e-6) ?
                bottomY - distMainGrid / 2 : bottomY + distMainGrid / 2;
            if (ICommon.LE(bottomLei, leftBottom.Y, 1e-6))
            {
                if (ICommon.LT(bottomY, bottomLei, 1e-6))
                {
                    bottomY = bottomY + distMainGrid;
                }
            }

            // Line ends reach a tenth of a step past the outermost main or half line. The lineTop*
            // values are the x ends of horizontal lines, and the lineBottom* values are the y ends
            // of vertical lines.
            double lineTopLeftY = Math.Min(firstX, firstLei) - distMainGrid / 10;
            double lineTopRightY = Math.Max(right, rightLei) + distMainGrid / 10;
            double lineBottomLeftY = Math.Min(bottomY, bottomLei) - distMainGrid / 10;
            double lineBottomRightY = Math.Max(fisirstY, firstXLei) + distMainGrid / 10;

            double axisX = 0;
            // The axis stays at 0 while zero is near the covered range; once the range lies
            // entirely above 1 or below -1, it moves to the nearest edge line. Example: firstX 5
            // gives axisX 5, and right -3 gives axisX -3.
            if (ICommon.GT(firstX, 1, 0.001) || ICommon.LT(right, -1, 0.001))
            {
                axisX = ICommon.GT(firstX, 0.5, 0.001) ? firstX : right;
            }

            double axisY = 0;
            if (ICommon.GT(bottomY, 1, 0.001) || ICommon.LT(fisirstY, -1, 0.001))
            {
                axisY = ICommon.GT(bottomY, 0.5, 0.001) ? bottomY : fisirstY;
            }

            var scene = new Scene2D();
            var penMainGrid = new Scene2D.Pen(ColorFactory.SLGrayRGB(), -0.0001);
            var penAxisGrid = new Scene2D.Pen(ColorFactory.SLBlackRGB(), -0.0002);
            penMainGrid.SetWidth(-0.003, 0.5);
            penAxisGrid.SetWidth(-0.003, 0.5);
            // Vertical main lines run left to right; point accumulates by addition, so the 1e-6
            // tolerances absorb the drift when it is compared with right and axisX.
            double point = firstX;
            var conv = new GLConverter();
            while (ICommon.LE(point, right, 1e-6))
            {
                // The line matching axisX is drawn with the axis pen, extends one more tenth of a
                // step upward with an Arrow2 end, and is labelled "X" at its top.
                if (ICommon.EQ(point, axisX, 1e-6))
                {
                    AddSegment(scene, matrixScale, new Point(point, lineBottomLeftY),
                        new Point(point, lineBottomRightY + distMainGrid / 10), null,
                        Scene2D.CommonShape.Arrow2, -0.005, penAxisGrid, null);

                    AddText(scene, matrixScale, "X",
                    -0.0035, new Point(point, lineBottomRightY + distMainGrid / 10), 0,
                    Scene2D.TextAlign.Center, null, null);
                }
                else
                {
                    AddSegment(scene, matrixScale, new Point(point, lineBottomLeftY),
                        new Point(point, lineBottomRightY), penMainGrid, null);
                }

                // Every vertical main line, including the axis, gets a value label at its bottom
                // end, formatted by GLConverter with the "GridLabelParameter" parameter.
                AddText(
                    scene,
                    matrixScale,
                    (string)conv.Convert(point, typeof(string), "GridLabelParameter", null),
                    -0.0025,
                    new Point(point, lineBottomLeftY),
                    0,
                    Scene2D.TextAlign.BottomLeft,
                    null,
                    null);
                point = point + distMainGrid;
            }

            // Horizontal main lines run from bottom to top. The line matching axisY gets the arrow
            // and the "Y" label at its right end, and every line gets a value label at its left
            // end.
            point = bottomY;
            while (ICommon.LE(point, fisirstY, 1e-6))
            {
                if (ICommon.EQ(point, axisY, 1e-6))
                {
                    AddSegment(scene, matrixScale, new Point(lineTopLeftY, point),
                        new Point(lineTopRightY + distMainGrid / 10, point), null, Scene2D.CommonShape.Arrow2,
                        -0.005, penAxisGrid, null);
                    AddText(scene, matrixScale, "Y",
                        -0.0035, new Point(lineTopRightY + distMainGrid / 10, point), 0,
                        Scene2D.TextAlign.Right, null, null);
                }
                else
                {
                    AddSegment(scene, matrixScale, new Point(lineTopLeftY, point),
                   new Point(lineTopRightY, point), penMainGrid, null);
                }

                AddText(
                    scene,
                    matrixScale,
                    (string)conv.Convert(point, typeof(string), "GridLabelParameter", null),
                    -0.0025,
                    new Point(lineTopLeftY, point),
                    0,
                    Scene2D.TextAlign.BottomRight,
                    null,
                    null);

                point = point + distMainGrid;
            }

            // Half-step lines use their own gray pen and get no labels; firstLei may lie half a
            // step left of firstX, so these lines can frame the main ones.
            var advancePen = new Scene2D.Pen(ColorFactory.SLGrayRGB(), 0);
            advancePen.SetWidth(-0.001);

            point = firstLei;
            while (ICommon.LE(point, rightLei, 1e-6))
            {
                AddSegment(scene, matrixScale, new Point(point, lineBottomLeftY),
                    new Point(point, lineBottomRightY), advancePen, null);
                point = point + distMainGrid;
            }

            // Horizontal half-step lines run from bottomLei up to the top half line firstXLei.
            point = bottomLei;
            while (ICommon.LE(point, firstXLei, 1e-6))
            {
                AddSegment(scene, matrixScale, new Point(lineTopLeftY, point),
                    new Point(lineTopRightY, point), advancePen, null);
                point = point + distMainGrid;
            }

            return scene;
        }

        /// <summary>
        /// Returns a scene of support symbols for the line from leftTop to rightBottom, or null
        /// when the repeated-symbol branch gets no symbol; the other branches return a scene that
        /// may be empty.
        /// </summary>
        private static Scene2D BuildLineSupportScene(
            Matrix matrixScale,
            LineSupport2D support,
            double widthLine,
            Point leftTop,
            Point rightBottom,
            Color color,
            bool isDrawAxis,
            bool isDrawLineSupport)
        {
            // Despite its name, angleSupport holds the distance between the two corner points and
            // is used as the line length.
            double angleSupport = Geom.Distance(leftTop, rightBottom);

            double angleArc = 0;
            // For X_Dir the symbol rotation is taken from HalfDifPoints of the corners and turned
            // by 180 degrees when isDrawAxis is set.
            if (support.Direction == LoadDirection.X_Dir)
            {
                double angleDefault = Tg.AngleInDegree(
                    Geom.HalfDifPoints(leftTop,
                    rightBottom));

                angleArc = isDrawAxis ? angleDefault - 180 : angleDefault;
            }

            var sceneDrw2d = new Scene2D();
            // Covers exactly four flag combinations: IsMHY false with IsSupport or IsSX set, or
            // IsMHY alone. These draw a half-width symbol repeated along the line.
            if ((support.IsSupport && !support.IsSX && !support.IsMHY)
                || (!support.IsSupport && support.IsSX && !support.IsMHY)
                || (support.IsSupport && support.IsSX && !support.IsMHY)
                || (!support.IsSupport && !support.IsSX && support.IsMHY))
            {
                double length = widthLine / 2;
                Scene2D sceneSupport = BuildLineOnlySupport(
                    support,
                    color,
                    angleSupport,
                    length,
                    false,
                    false,
                    null);

                if (sceneSupport == null)
                {
                    return null;
                }

                double lengthSupport;
                Rect rectSupport;

                // For IsSX with isDrawLineSupport, an arrow is added below the symbol from 1.2 to
                // 2.7 times its bounding height, so the spacing below is measured with the arrow
                // included.
                if (support.IsSX && isDrawLineSupport)
                {
                    rectSupport = sceneSupport.BoundingBox;
                    lengthSupport = rectSupport.Height;

                    var pen = new Scene2D.Pen(color, GetSupportArrowPenWidth());

                    AddSegment(
                        sceneSupport,
                        matrixScale,
                        new Point(0, -lengthSupport * 1.2),
                        new Point(0, -lengthSupport * 2.7),
                        Scene2D.CommonShape.Arrow2,
                        null,
                        lengthSupport,
                        pen,
                        support);
                }

                rectSupport = sceneSupport.BoundingBox;
                lengthSupport = rectSupport.Width * 1.25;
                // Symbol spacing is 1.25 times the symbol width, with at least two positions per
                // half line. Example: length 10 and width 1 give spacing 1.25, count ceil(5 /
                // 1.25) = 4, and step 5 / 3, so symbols sit at 0, ±1.67, ±3.33 and ±5.
                int countSupport = Math.Max(2, (int)(Math.Ceiling(angleSupport / 2 / lengthSupport)));
                double coordScene = angleSupport / 2 / (countSupport - 1);
                // Offsets follow Vec.Normal of the corner difference, transformed by matrixScale,
                // so they lie in scene coordinates.
                Vector direction = matrixScale.Transform(Vec.Normal(Geom.SubPoints(leftTop, rightBottom)));

                // The centre symbol is placed once at the origin; the loop then adds mirrored
                // pairs, ending exactly at half the line length on each side.
                sceneDrw2d.AddSymbol(
                    sceneSupport,
                    1,
                    angleArc,
                    default(Point),
                    string.Empty,
                    null,
                    string.Empty);

                for (int i = 1; i < countSupport; i++)
                {
                    sceneDrw2d.AddSymbol(
                        sceneSupport,
                        1,
                        angleArc,
                        new Point(i * coordScene * direction.X,
                        i * coordScene * direction.Y),
                    string.Empty,
                    null,
                    string.Empty);

                    sceneDrw2d.AddSymbol(
                        sceneSupport,
                        1,
                        angleArc,
                        new Point(-i * coordScene * direction.X,
                        -i * coordScene * direction.Y),
                    string.Empty,
                    null,
                    string.Empty);
                }
            }
            else if (support.Direction == LoadDirection.X_Dir)
            {
                // The remaining X_Dir combinations draw one full-width symbol at the origin,
                // passing isDrawLineSupport through.
                Scene2D sceneSupport = BuildLineOnlySupport(
                    support,
                    color,
                    angleSupport,
                    widthLine,
                    isDrawLineSupport,
                    false,
                    null);

                if (sceneSupport != null)
                {
                    sceneDrw2d.AddSymbol(
                        sceneSupport,
                        1,
                        angleArc,
                        default(Point),
                        string.Empty,
                        null,
                        string.Empty);
                }
            }
            else
            {
                Scene2D sceneSupport = null;
                // In this branch the rotation is recomputed for the other directions with the same
                // 180-degree rule.
                double angle = Tg.AngleInDegree(Geom.HalfDifPoints(leftTop,
                    rightBottom));

                angleArc = isDrawAxis ? angle - 180 : angle;

                // With all three flags set, no angle is passed to BuildLineOnlySupport. The other
                // combinations here (none set, or IsMHY with IsSupport or IsSX) pass angleArc as
                // its last argument.
                if (support.IsSupport && support.IsSX && support.IsMHY)
                {
                    sceneSupport = BuildLineOnlySupport(
                            support,
                            color,
                            angleSupport,
                            widthLine,
                            isDrawLineSupport,
                            false,
                            null);
                }
                else
                {
                    sceneSupport = BuildLineOnlySupport(
                            support,
                            color,
                            angleSupport,
                            widthLine,
                            isDrawLineSupport,
                            false,
                            angleArc);
                }

                if (sceneSupport != null)
                {
                    sceneDrw2d.AddSymbol(
                        sceneSupport,
                        1,
                        angleArc,
                        default(Point),
                        string.Empty,
                        null,
                        string.Empty);
                }
            }

            // Branches that got a null symbol return this scene without symbols instead of null.
            return sceneDrw2d;
        }
    }
}
