/*
 * Draws the reinforced concrete section and its result values as flat 2D scenes, using
 * ProjectIsometric to map 3D points onto the drawing plane. The cylinder model puts a ring of
 * points at one end and an identical ring moved along the axis or by an offset, then joins them
 * with eight straight bars on the ring's circumference. BuildSectionResultScene draws the section
 * geometry once. It then passes that same scene to AddLabel for each non-null value scene, which
 * pairs it with the value and a caption. The resulting entries go into left and right lists that a
 * separate presenter turns into one legend scene.
 */
using CI.Presentation2D;
using CI.Presentation2D.GraphWindow;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CI.Geometry3D;
using CI.Math;
using CI.Math.MathFunc;
using App.Metadata;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;

    /// <summary>
    /// Prezenter modelu przekroju zbrojonego
    /// </summary>
    public static partial class ReinfSectionResultsPresenter3D
    {

        #region prywatne metody statyczne

        /// <summary>
        /// Tworzy scenę 2D prezentującą 3D model przekroju zbrojonego
        /// </summary>
        /// <param name="sectionDiameter">Średnica przekroju</param>
        /// <param name="sectionLength">Długość przekroju</param>
        /// <param name="sectColor">Kolor przekroju</param>
        /// <returns></returns>
        private static Scene2D CreateCircular3DModel(double sectionDiameter, double sectionLength, Color sectColor)
        {
            // The first ring sits at the origin and the second at the projected point
            // (sectionLength, 0, 0), which the bars also reach, so the three sub-scenes line up as
            // a cylinder along x.
            var scene = new Scene2D();
            ISceneItem item = scene.AddScene(
                CreateCircleOutline(sectionDiameter, sectColor, false, sectColor),
                1, 0, new Point(), "", null, "");
            ISceneItem item2 = scene.AddScene(
                CreateCircleOutline(sectionDiameter, sectColor, false, sectColor),
                1, 0, ProjectIsometric(sectionLength, 0, 0), "", null, "");
            scene.AddScene(
                CreateBars3D(sectionDiameter, sectColor, sectionLength),
                                                              1, 0, new Point(), "", null, "");

            return scene;
        }

        /// <summary>
        /// Tworzy scenę 2D prezentującą 3D model przekroju zbrojonego
        /// </summary>
        /// <param name="sectionDiameter"></param>
        /// <param name="offset"></param>
        /// <param name="sectColor"></param>
        /// <returns></returns>
        private static Scene2D CreateCircular3DModel(double sectionDiameter, Point3D offset, Color sectColor)
        {
            var scene = new Scene2D();
            ISceneItem item = scene.AddScene(
                CreateCircleOutline(sectionDiameter, sectColor, false, sectColor),
                1, 0, new Point(), "", null, "");
            // The second ring is moved by the projection of the full 3D offset, so the far end can
            // be shifted sideways as well as along the axis.
            ISceneItem item2 = scene.AddScene(
                CreateCircleOutline(sectionDiameter, sectColor, false, sectColor),
                1, 0, ProjectIsometric(offset.X, offset.Y, offset.Z), "", null, "");
            // The bars use the same offset for their far ends, so they follow the displacement
            // that positions the second ring.
            ISceneItem item3 = scene.AddScene(
                CreateBars3D(sectionDiameter, sectColor, offset),
                                                              1, 0, new Point(), "", null, "");
            return scene;
        }

        /// <summary>
        /// Tworzy scenę 2D reprezentującą przekrój betonowy w 3D
        /// </summary>
        /// <param name="sectionDiameter"></param>
        /// <param name="sectColor"></param>
        /// <param name="fill"></param>
        /// <param name="fillColor"></param>
        /// <returns></returns>
        private static Scene2D CreateCircleOutline(double sectionDiameter, Color sectColor, bool fill, Color fillColor)
        {
            var scene = new Scene2D();
            // The pen width passed here is 0.0, and the same colour serves for the outline and,
            // when fill is set, for nothing else; the fill uses fillColor.
            Scene2D.Pen pen = new Scene2D.Pen(sectColor, 0.0);
            // A 10-degree step gives 36 points, at 0, 10, …, 350 degrees. The loop stops before
            // 360 so the start point is not repeated.
            double angleStep = 10.0;
            double angle = 0;
            IList<Point> concBorder = new List<Point>();
            while (angle.LessThan(360.0, 1e-10))
            {
                // Each point lies on a circle of radius sectionDiameter / 2 in the plane x = 0.
                // For example, a diameter of 0.4 at 90 degrees gives y ≈ 0 and the z argument 0.2;
                // at 0 degrees it gives y = 0.2 and z = 0.
                double y = ((sectionDiameter / 2) * System.Math.Cos(angle / 180 * System.Math.PI));
                double alpw = ((sectionDiameter / 2) * System.Math.Sin(angle / 180 * System.Math.PI));
                concBorder.Add(ProjectIsometric(0, y, alpw));
                angle += angleStep;
            }

            // The same point list becomes a polygon either way; the only difference is whether a
            // brush in fillColor is passed.
            if (fill)
                scene.AddPolygon(Scene2D.CreateGeometry(concBorder, true, null), pen,
                                                   new Scene2D.Brush(fillColor), null);
            else
                scene.AddPolygon(Scene2D.CreateGeometry(concBorder, true, null), pen, null);

            return scene;
        }

        /// <summary>
        /// Tworzy scenę 2D reprezentującą pręty w przekroju przekroju cylindrycznym
        /// </summary>
        /// <param name="sectionDiameter"></param>
        /// <param name="barColor"></param>
        /// <param name="barLength"></param>
        /// <returns></returns>
        private static Scene2D CreateBars3D(double sectionDiameter, Color barColor, double barLength)
        {
            var scene = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(barColor, 0.0);
            // A 45-degree step yields eight bars, at 0, 45, …, 315 degrees. Each bar starts on the
            // same circle that CreateCircleOutline traces, so the bars lie on the outline rather
            // than inside it.
            double angleStep = 45.0;
            double angle = 0;

            while (angle.LessThan(360.0, 1e-10))
            {
                double y = ((sectionDiameter / 2) * System.Math.Cos(angle / 180 * System.Math.PI));
                double alpw = ((sectionDiameter / 2) * System.Math.Sin(angle / 180 * System.Math.PI));
                // Each bar keeps its y and z and runs from x = 0 to x = barLength, so it is
                // parallel to the axis. With diameter 0.4 and length 2, the 0-degree bar goes from
                // (0, 0.2, 0) to (2, 0.2, 0) before projection.
                ISceneItem line = scene.AddLine(
                    ProjectIsometric(0, y, alpw),
                    ProjectIsometric(barLength, y, alpw), pen, null);
                angle += angleStep;
            }

            return scene;
        }

        /// <summary>
        /// Tworzy scenę 2D reprezentującą pręty w przekroju przekroju cylindrycznym
        /// </summary>
        /// <param name="sectionDiameter"></param>
        /// <param name="barColor"></param>
        /// <param name="barEnd"></param>
        /// <returns></returns>
        private static Scene2D CreateBars3D(double sectionDiameter, Color barColor, Point3D barEnd)
        {
            var scene = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(barColor, 0.0);
            double angleStep = 45.0;
            double angle = 0;

            while (angle.LessThan(360.0, 1e-10))
            {
                double y = ((sectionDiameter / 2) * System.Math.Cos(angle / 180 * System.Math.PI));
                double alpw = ((sectionDiameter / 2) * System.Math.Sin(angle / 180 * System.Math.PI));
                // The end point adds barEnd to the start point's y and z and uses barEnd.X as x.
                // Every bar is therefore shifted by the same vector, and the group stays a
                // cylinder even when the far end is displaced sideways.
                scene.AddLine(
                    ProjectIsometric(0, y, alpw),
                    ProjectIsometric(barEnd.X, y + barEnd.Y, alpw + barEnd.Z), pen, null);
                angle += angleStep;
            }

            return scene;
        }

        /// <summary>
        /// Tworzy scenę 2D reprezentującą geometrię przekroju zbrojonego z legendą
        /// </summary>
        /// <param name="reinfSect"></param>
        /// <param name="reinfSectModel"></param>
        /// <param name="border"></param>
        /// <param name="leftValue1"></param>
        /// <param name="leftValue2"></param>
        /// <param name="leftValue3"></param>
        /// <param name="rightValue1"></param>
        /// <param name="rightValue2"></param>
        /// <param name="rightValue3"></param>
        /// <param name="showUnits"></param>
        /// <returns></returns>
        private static Scene2D BuildSectionResultScene(IReinforcedSection reinfSect, IReinforcedSectModel reinfSectModel, double border, Scene2D leftValue1, Scene2D leftValue2, Scene2D leftValue3, Scene2D rightValue1,
            Scene2D rightValue2, Scene2D rightValue3, bool showUnits)
        {
            Scene2D concGeometry = new Scene2D();

            // Both drawing calls write into concGeometry, so it holds the outline and the
            // reinforcement before its width is measured below.
            PresentSectionOutline(reinfSect, reinfSectModel, border, concGeometry, true, false, true);

            DrawReinforcedSection(reinfSect, reinfSectModel, concGeometry, border, true, false);

            /*Wyznaczenie najwiekszej szerokości legendy*/
            double defWidth;

            if (leftValue1 != null)
                defWidth = leftValue1.ViewRect.Width;
            else
                defWidth = 0.0;

            if (leftValue2 != null)
                defWidth = System.Math.Max(defWidth, leftValue2.ViewRect.Width);

            if (leftValue3 != null)
                defWidth = System.Math.Max(defWidth, leftValue3.ViewRect.Width);

            if (rightValue1 != null)
                defWidth = System.Math.Max(defWidth, rightValue1.ViewRect.Width);

            if (rightValue2 != null)
                defWidth = System.Math.Max(defWidth, rightValue2.ViewRect.Width);

            if (rightValue3 != null)
                defWidth = System.Math.Max(defWidth, rightValue3.ViewRect.Width);

            if (concGeometry != null)
                defWidth = System.Math.Max(defWidth, concGeometry.ViewRect.Width);

            // A null value scene is skipped inside AddLabel, so each list can end up with zero to
            // three entries, in the order value1, value2, value3.
            IList<Scene2D> leftPartLegend = new List<Scene2D>();

            IList<Scene2D> rightPartLegend = new List<Scene2D>();

            // The units text goes to different parameters for value1 and value2. In value1's call
            // it is newUnit, so it follows the caption. In value2's call it is propertyValueUnit,
            // so AddLabel puts it in front of the caption with a separator. For value3 both are
            // empty.
            AddLabel(leftValue1, concGeometry, leftPartLegend, Properties_Resources.AREA, string.Empty,
                showUnits ? "m<sup>2</sup>" : string.Empty,
                new PropertiesUnitsConvSetting().OtherUnitsConv, defWidth);

            AddLabel(leftValue2, concGeometry, leftPartLegend, Properties_Resources.AREA,
                showUnits ? "m<sup>4</sup>" : string.Empty, string.Empty,
                new PropertiesUnitsConvSetting().OtherUnitsConv, defWidth);

            AddLabel(leftValue3, concGeometry, leftPartLegend, Properties_Resources.AREA, string.Empty, string.Empty,
                new PropertiesUnitsConvSetting().OtherUnitsConv, defWidth);

            AddLabel(rightValue1, concGeometry, rightPartLegend, Properties_Resources.I_Y_C_Y, string.Empty,
                showUnits ? "m<sup>2</sup>" : string.Empty,
                new PropertiesUnitsConvSetting().InertiaUnitsConv, defWidth);

            AddLabel(rightValue2, concGeometry, rightPartLegend, Properties_Resources.I_Y_C_Y,
                showUnits ? "m<sup>4</sup>" : string.Empty, string.Empty,
                new PropertiesUnitsConvSetting().InertiaUnitsConv, defWidth);

            AddLabel(rightValue3, concGeometry, rightPartLegend, Properties_Resources.I_Y_C_Y, string.Empty, string.Empty,
                new PropertiesUnitsConvSetting().InertiaUnitsConv, defWidth);

            // The returned scene is the combined legend built from the two lists. concGeometry is
            // not returned on its own; it appears only inside the legend entries.
            Scene2D legend = ReinfSectResultsPresenter.CreateLeftAndRightLegendScene(leftPartLegend, rightPartLegend,
                string.Empty, string.Empty);

            return legend;
        }
        #endregion
        #region pomocnicze
        /// <summary>
        /// Dodaje do legendy scenę z wartością, przekrojem betonowym i opisem
        /// </summary>
        /// <param name="presentSceneValue"> Scena 2D z wartościami sekcji betonowej</param>
        /// <param name="concGeometry">Scena 2D z przekrojem betonowym</param>
        /// <param name="leftOrRightPartLegend">Lista scen legendy</param>
        /// <param name="propertyNameInfo">Nazwa parametru</param>
        /// <param name="propertyValueUnit"></param>
        /// <param name="newUnit"></param>
        /// <param name="converter"></param>
        /// <param name="maxWidth"></param>
        private static void AddLabel(Scene2D presentSceneValue, Scene2D concGeometry, IList<Scene2D> leftOrRightPartLegend, string propertyNameInfo, string propertyValueUnit, string newUnit, IValueConverter converter, double maxWidth)
        {
            // A missing value adds no entry, which keeps the legend free of empty rows.
            if (presentSceneValue == null)
                return;

            // The text height is the height of the default rectangle Scene2D supplies for an empty
            // view, so every caption uses the same size regardless of the section's scale.
            double SpaceHeight = GeomTransform2DHelper.GetHeight(Scene2D.GetDefaultIfEmptyRect());

            Scene2D legendOfProperty = new Scene2D();
            string value = string.Empty;
            // The caption is built as: optional propertyValueUnit plus separator, then the name,
            // then newUnit when non-empty. After that comes a resolved string, the converter's
            // text for the value 1.0, and a trailing space.
            if (propertyValueUnit.Length > 0)
                value = String.Concat(propertyValueUnit, Properties_Resources.DISTINCT);

            value += propertyNameInfo;
            value += newUnit.Length > 0 ? newUnit : string.Empty;
            value += StringResolver.ReadString(612)
                + (string)converter.Convert(1.0, typeof(double), StringResolver.ReadString(69), null)
                + Properties_Resources.SPACE;

            // The text is anchored right-baseline at the origin of its own scene, so it extends to
            // the left of the point where it is later placed.
            legendOfProperty.AddText(value, SpaceHeight, new Point(), 0.0, Scene2D.TextAlign.RightBaseline, null, null);

            // Each entry gets its own composite scene, but every entry adds the same concGeometry
            // instance as a sub-scene.
            var scene = new Scene2D();
            scene.AddScene(concGeometry, 1.0, 0.0, new Point(), "", null, "");
            scene.AddScene(presentSceneValue, 1.0, 0.0, new Point(), "", null, "");
            // The bounds are read after the geometry and value are added, so the caption's x
            // position follows the left edge of both together. Its y coordinate is taken from
            // maxWidth.
            Rect bounds = scene.ViewRect;
            scene.AddScene(legendOfProperty, 1.0, 0.0,
                new Point(bounds.Left, maxWidth), "", null, "");
            leftOrRightPartLegend.Add(scene);
        }
        #endregion
    }
}
