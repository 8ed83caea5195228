/*
 * Static helpers for building 2D scenes: they draw arrowheads, scene frames and text, flatten
 * region outlines or polylines into point lists, and format a stress/strain label. The arrow and
 * frame helpers draw into a fresh local scene and then insert that scene as a block, so the block
 * insert applies any rotation. The text helpers choose the sign of the text height from a user
 * setting before passing it to Scene2D.AddText. The methods keep no shared state between calls.
 */
using Geo2 = CI.Geometry2D;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using static CI.SceneDrw2D.Scene2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Entities.SectionMeasures;
using System;
using System.Resources;
using CI.BasicTypes;
using GALVENO.StructModel.Entities.Measurements;
using DrawingTools;
using CI.ServicesPresentTypes;
using GALVENO.ExtendedCore;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.GiCL2D;
using CI.SceneDrw2D.Hatch;
using GALVENO.StructModel.Products;
using GALVENO.StructModel.Entities.Products;
using PrideZa.MathHelpers;

namespace GALVENO.UI.Presentation2D
{
    public class BaseObjectPresenter
    {
        public static Color ConvertColor(Color color)
        {
            // Builds a new Color from the A, R, G and B values of the input.
            return new Color() { A = color.A, B = color.B, G = color.G, R = color.R };
        }
        /// <summary>
        /// Draws an open arrowhead with its tip at the origin, pointing along +X before rotation:
        /// two barbs, a shaft back to (-size, 0) and a base line joining the barb ends. For
        /// example, size 10 puts the barb ends at (-10, -3) and (-10, 3).
        /// </summary>
        public static Scene2D AddArrowAxis(double size, double angle, Scene2D.Pen pen = null, object tag = null)
        {
            var arrowScene = new Scene2D();

            // The barbs end at ±arrowHalfWidth/2, which is ±0.3·size.
            var arrowHalfWidth = 0.6 * size;

            arrowScene.AddLine(new Point(0, 0), new Point(-size, -arrowHalfWidth / 2), pen, tag);
            arrowScene.AddLine(new Point(0, 0), new Point(-size, arrowHalfWidth / 2), pen, tag);
            arrowScene.AddLine(new Point(0, 0), new Point(-size, 0), pen, tag);
            arrowScene.AddLine(new Point(-size, -arrowHalfWidth / 2), new Point(-size, arrowHalfWidth / 2), pen, tag);

            Scene2D result = new Scene2D();
            // Wrapping the arrow in a block lets the insert rotate the whole arrow by angle about
            // the tip at scale 1. The result stays anchored at the origin.
            result.AddBlockInsert(arrowScene, 1.0, angle, new Point(0, 0));

            return result;
        }

        /// <summary>
        /// Draws a filled triangle with the same tip and barb ends as AddArrowAxis but no shaft
        /// line.
        /// </summary>
        public static Scene2D AddArrowFilled(double size, double angle, Scene2D.Pen pen = null, object tag = null)
        {
            var arrowScene = new Scene2D();

            var arrowHalfWidth = 0.6 * size;

            List<Point> polygonPoint = new List<Point>
            {
                new Point(0,0),
                new Point(-size, -arrowHalfWidth/ 2),
                new Point(-size, arrowHalfWidth/ 2),
            };
            Path2D pth1 = new Path2D(polygonPoint, true, tag);

            // The fill takes its color from pen; without a pen the fill is black.
            arrowScene.AddRegion(pth1, pen, new Scene2D.Brush(pen?.Color ?? Colors.Black), tag);

            Scene2D result = new Scene2D();
            result.AddBlockInsert(arrowScene, 1.0, angle, new Point(0, 0));

            return result;
        }

        public static IPolygonReader GetDiscretizeCssPoly(ICssComponent comp)
        {
            // Uses the component's Geometry region, so the result follows the same rules as
            // GetDiscretizeRegion.
            return GetDiscretizeRegion(comp.Geometry);
        }

        /// <summary>
        /// Prepares the list of points for arbitrary geometry.
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        public static IPolygonReader GetDiscretizeRegion(Geo2.IRegion2D region)
        {
            // Only region.Outline is discretized, so anything else in the region does not reach
            // the returned points.
            Geo2.IPolygon2D polygon = new Geo2.Polygon2D();
            var dis = new Geo2.PolyLine2DDiscretizator
            {
                NumberOfTiles = 1,
                LengthOfTile = double.MaxValue,
                Angle = 5
            };
            dis.Discretize(region.Outline, ref polygon, null);

            // The as-cast passes null to BoxListPoint when the discretized polygon is not a
            // List<Point>.
            return new BoxListPoint(polygon as List<Point>);
        }

        public static IPolygonReader GetDiscretizePolyLine(Geo2.IPolyLine2D polygon)
        {
            Geo2.IPolygon2D result = new Geo2.Polygon2D();
            // These discretizer settings match GetDiscretizeRegion, so polylines and region
            // outlines are flattened the same way.
            var dis = new Geo2.PolyLine2DDiscretizator
            {
                NumberOfTiles = 1,
                LengthOfTile = double.MaxValue,
                Angle = 5
            };
            dis.Discretize(polygon, ref result, null);

            return new BoxListPoint(result as List<Point>);
        }

        public static void AddLineInPolyLine(System.Windows.Point pointA, System.Windows.Point pointB, 
            ref Geo2.IRegion2D region)
        {
            // A null region starts a new outline at pointA. On later calls pointA is ignored and
            // each call appends one straight segment ending at pointB. For example, calls (A,B)
            // and then (B,C), starting from null, give the outline A→B→C.
            if (region == null)
            {
                region = new Geo2.Region2D();
                region.Outline = new Geo2.PolyLine2D();
                region.Outline.StartPoint = pointA;
            }
            region.Outline.Segments.Add(new Geo2.LineSegment2D(pointB));
        }

        public static ISceneItem AddText(Scene2D scene, string text, double height, Point position, double rotation, TextAlign align, FontPattern font = null, object tag = null)
        {
            // The sign of the input height is discarded: with FixedTextHeightForDimension on, 2.5
            // and -2.5 both become -2.5; with it off, both become 2.5.
            var signedHeight = UI.Properties.Settings.Default.FixedTextHeightForDimension ? -Math.Abs(height) : Math.Abs(height);
            return scene.AddText(text, signedHeight, position, rotation, align, font, tag);
        }

        public static double GetScenesDistance()
        {
            // The magnitude comes from HeightTextResult, and the sign follows the same setting as
            // AddText, so the returned value uses the sign convention of text heights.
            double result = Math.Abs(UI.Presentation2D.Properties.Settings.Default.HeightTextResult);

            if (UI.Properties.Settings.Default.FixedTextHeightForDimension)
                return -result;
            return result;
        }

        public static ISceneItem AddTextTakesSignTextHeight(Scene2D scene, string text, double height, Point position, double rotation, TextAlign align, FontPattern font = null, object tag = null)
        {
            // Unlike AddText, a negative input height is kept as given (-3 stays -3). Only a
            // non-negative height takes its sign from the FixedTextHeightForDimension setting.
            var signedHeight = height.IsLesser(0.0) ? height : UI.Properties.Settings.Default.FixedTextHeightForDimension ? -Math.Abs(height) : Math.Abs(height);
            return scene.AddText(text, signedHeight, position, rotation, align, font, tag);
        }

        public static string DepictStressStrainInPoint(double stress, double strain)
        {
            CI.Common.UnitConverters.StressConverter stressConverter =
                new CI.Common.UnitConverters.StressConverter();

            CI.Common.UnitConverters.StrainConverter strainConverter =
                new CI.Common.UnitConverters.StrainConverter();

            // The label has the form: stress value, space, stress converter output for 1.0 with
            // parameter "signOnly", a slash, then the same pair for strain.
            return
                (string)stressConverter.Convert(stress, typeof(double), null, null) + " " +
                (string)stressConverter.Convert(1.0, typeof(string), "signOnly", null) + "/" +
                (string)strainConverter.Convert(strain, typeof(double), null, null) + " " +
                (string)strainConverter.Convert(1.0, typeof(double), "signOnly", null);
        }

        
        /// <summary>
        /// Adds red square around the scene, the purpose of this method is debugging purposes only, to be able to see the exact borders of the scene
        /// </summary>
        /// <param name="scene"></param>
        public static void DrawSceneBound(Scene2D scene)
        {
            double colorWith = 0;

            Scene2D current = new Scene2D();

            // The four edges use the scene's Bounds read before the insert. They are drawn in a
            // separate scene that is inserted unrotated at the origin, so the frame lines up with
            // the scene's own coordinates.
            current.AddLine(new Point(scene.Bounds.Left, scene.Bounds.Bottom), new Point(scene.Bounds.Left, scene.Bounds.Top), new Scene2D.Pen(Colors.Red, colorWith), null);
            current.AddLine(new Point(scene.Bounds.Right, scene.Bounds.Bottom), new Point(scene.Bounds.Right, scene.Bounds.Top), new Scene2D.Pen(Colors.Red, colorWith), null);
            current.AddLine(new Point(scene.Bounds.Left, scene.Bounds.Bottom), new Point(scene.Bounds.Right, scene.Bounds.Bottom), new Scene2D.Pen(Colors.Red, colorWith), null);
            current.AddLine(new Point(scene.Bounds.Left, scene.Bounds.Top), new Point(scene.Bounds.Right, scene.Bounds.Top), new Scene2D.Pen(Colors.Red, colorWith), null);

            scene.AddBlockInsert(current, 1.0, 0.0, new Point(0, 0));
        }
    }
}
