/*
 * Builds a rotated 2D scene that shows a reinforcement bar's polyline in 3D, with coordinate axes,
 * optional coordinate labels with projection lines, and optional wall outlines taken from a 2D
 * model. BarGeneralShapeScene is the public entry point. It builds one rotation matrix from two
 * angles and adds several 3D sub-scenes built by the private helpers, each projected with that
 * same matrix. Walls lie in the 3D X–Z plane: a 2D point (x, y) becomes (x, offset, y), and the
 * wall thickness spreads along 3D Y. Axis lengths come from the bar points and, when walls are
 * drawn, also from wall bounding boxes and thicknesses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Utils;
using CI.Presentation2D;
using CI.Presentation3D;
using GALVENO.PresentationStrategy.GraphicModel.IDAItems.Grids;
using GALVENO.PresentationStrategy.GraphicModel.IDAItems.Polygons;
using CI.SceneDrw2D;
using CI.SceneDrw3D;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignCalculator;
using System.Collections;
using SyneLin.OpenModel.Geometry;
using CI.Common.UnitConverters;

using CI.Math.FMath;
using CI.SceneDrw2D.ScreenMarker;
using IsolatedReinfBarPrefab = SyneLin.DRDesign.Data.IsolatedReinfBarPrefab;

using MemberPart = SyneLin.DRDesign.MemberPart;
using Node = SyneLin.DRDesign.Node;

namespace SyneLin.DRDesignPresenter
{
	public static class DRModel2DPresenterIzo
	{
        /// <summary>
        /// Draw the general shape of the bar
        /// </summary>
        /// <param name="model">Model whose walls may be drawn</param>
        /// <param name="shape3D">Shape of the bar</param>
        /// <param name="angle3DX">Rotation about X</param>
        /// <param name="angle3DY">Rotation about Y</param>
        /// <param name="drawModel">Draw the walls of the model</param>
        /// <param name="labelPoints">Label the coordinates of the points</param>
        /// <returns></returns>
        public static CI.SceneDrw2D.Scene2D BarGeneralShapeScene(IDRModel2D model, SyneLin.DRDesign.Data.ReinfBarShapeData shape3D, double angle3DX, double angle3DY, bool drawModel, bool labelPoints)
        {
            // A shape with no points yields no scene at all. A shape with exactly one point still
            // gets axes and labels, but GetShapeScene returns null for it, so no bar line is
            // drawn.
            if (shape3D == null || shape3D.PointList == null || shape3D.PointList.Count < 1)
            {
                return null;
            }

            // The same matrix is set as the scene's object coordinates and passed to every Add
            // call below, so all sub-scenes share one projection.
            System.Windows.Media.Media3D.Matrix3D m = GetMatrix(angle3DX, angle3DY);

            CI.SceneDrw2D.Scene2D ret = new CI.SceneDrw2D.Scene2D();
            ExtensionMethods.InitBasicScene(ret);

            ret.CoordinatesType = CI.SceneDrw2D.Scene2D.TypeCoordinate.Object;
            ret.ObjectCoordinates = m;

            // The model is passed to the axes only when drawModel is set, so walls that are not
            // drawn do not stretch the axes.
            GALVENO.SceneDrw3D.Scene3D barScene = GetAxesScene(shape3D, m, drawModel ? model : null);
            ISceneItem barItem = ret.Add(barScene, m, 1, 0, new System.Windows.Point(), null);


            // Projection lines and axis value labels are one separate sub-scene, added only on
            // request.
            if (labelPoints)
            { 
                GALVENO.SceneDrw3D.Scene3D scenePointLabel = GetPointLabelsScene(shape3D, m);
                ISceneItem labelItem = ret.Add(scenePointLabel, m, 1, 0, new System.Windows.Point(), null);

            }

            // GetModelScene can still return null here, for example when the model has no Wall2D
            // parts, so the result is checked before adding.
            if (model != null && drawModel)
            {

                GALVENO.SceneDrw3D.Scene3D drModel = GetModelScene(model);
                if (drModel != null)
                {                    
                    ISceneItem scene3DItem = ret.Add(drModel, m, 1, 0, new System.Windows.Point(), null);
                }

            }
            

            // The bar polyline is added after the axes, labels and walls.
            GALVENO.SceneDrw3D.Scene3D scene = GetShapeScene(shape3D);

            if (scene != null)
            {
                ISceneItem scene3DItem = ret.Add(scene, m, 1, 0, new System.Windows.Point(), null);
            }

          



            return ret;
        }

        /// <summary>
        /// Scene 3D for the polyline of the bar shape
        /// </summary>
        /// <param name="shape3D"></param>
        /// <returns></returns>
        private static GALVENO.SceneDrw3D.Scene3D GetShapeScene(SyneLin.DRDesign.Data.ReinfBarShapeData shape3D)
        {
            // At least two points are needed to form a line segment; fewer points give null, and
            // the caller then skips this sub-scene.
            if (shape3D == null || shape3D.PointList == null || shape3D.PointList.Count < 2)
            {
                return null;
            }

            CI.SceneDrw2D.Scene2D.Pen pen = ExtensionMethods.pen_width(ExtensionMethods.GetBlue(), -0.001);



            // Points keep their order, so the polyline follows the bar from its first point to its
            // last.
            List<System.Windows.Media.Media3D.Point3D> verts = new List<System.Windows.Media.Media3D.Point3D>();
            foreach (var p in shape3D.PointList)
            {
                verts.Add(new System.Windows.Media.Media3D.Point3D(p.X, p.Y, p.Z));
            }


            GALVENO.SceneDrw3D.Scene3D ret = new GALVENO.SceneDrw3D.Scene3D();
            // All points go into one polyline item rather than separate segments.
            GALVENO.SceneDrw3D.IScene3DItem item = ret.Add(verts, pen);
            return ret;

        }

        /// <summary>
        /// Get the matrix
        /// </summary>
        /// <param name="angleX"></param>
        /// <param name="angleY"></param>
        /// <returns></returns>
        public static System.Windows.Media.Media3D.Matrix3D GetMatrix(double angleX, double angleY)
        {
            // Both angles are handed straight to RotateByXY. This wrapper only exposes that
            // rotation publicly.
            return RotateByXY(angleX, angleY);
        }

        /// <summary>
        /// Get the scene 3D of the model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static GALVENO.SceneDrw3D.Scene3D GetModelScene(IDRModel2D model)
        {

            // Returns null unless at least one part is a Wall2D. Nodes are checked for null here
            // even though the loop below does not read them.
            if (model == null || model.Nodes == null || model.Parts == null || !model.Parts.Any(part => part is Wall2D))
            {
                return null;
            }

            GALVENO.SceneDrw3D.Scene3D ret = new GALVENO.SceneDrw3D.Scene3D();

            // Each wall contributes its outer boundary and then every inner boundary, all drawn
            // with the same thickness.
            foreach (Wall2D wall in model.Parts.OfType<Wall2D>())
            {
                AddContour(wall.OuterBoundary, wall.Thickness, ret);
                // A null or empty inner boundary list simply means the wall has no openings to
                // draw.
                if (wall.InnerBoundaries != null)
                {
                    if (wall.InnerBoundaries.Count > 0)
                    {
                        foreach (IPolyLine2D innerBoundary in wall.InnerBoundaries)
                        {
                            AddContour(innerBoundary, wall.Thickness, ret);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Add the contour of a wall of given thickness to the scene
        /// </summary>
        /// <param name="polyline"></param>
        /// <param name="thickness"></param>
        /// <param name="scene"></param>
        private static void AddContour(IPolyLine2D polyline, double thickness, GALVENO.SceneDrw3D.Scene3D scene)
        {
            CI.SceneDrw2D.Scene2D.Pen pen = ExtensionMethods.pen_width(ExtensionMethods.GetContourColor(), -0.0002);
            // The contour is drawn twice, shifted by plus and minus half the thickness along 3D Y.
            // For a thickness of 0.2 the two copies lie at Y = 0.1 and Y = -0.1.
            IList<System.Windows.Media.Media3D.Point3D> verts = GetContourPoints(polyline, thickness / 2d);
            IList<System.Windows.Media.Media3D.Point3D> verts2 = GetContourPoints(polyline, -thickness / 2d);
            GALVENO.SceneDrw3D.IScene3DItem scene3DItem = scene.Add(verts, pen, null);
            GALVENO.SceneDrw3D.IScene3DItem scene3DItem2 = scene.Add(verts2, pen, null);
            // Each vertex of the +t/2 copy gets a line of length thickness down to the matching
            // vertex of the -t/2 copy, for example from Y = 0.1 to Y = -0.1, which gives the wall
            // its depth edges.
            foreach (System.Windows.Media.Media3D.Point3D p in verts)
            {
                scene.Add(p, new System.Windows.Media.Media3D.Point3D(p.X, p.Y - thickness, p.Z), pen, null);
            }
        }

        /// <summary>
        /// Get the coordinates of the contour
        /// </summary>
        /// <param name="polyline"></param>
        /// <param name="offsetY"></param>
        /// <returns></returns>
        private static IList<System.Windows.Media.Media3D.Point3D> GetContourPoints(IPolyLine2D polyline, double offsetY)
        {
            List<System.Windows.Media.Media3D.Point3D> list = new List<System.Windows.Media.Media3D.Point3D>();
            // The start point is taken first, then one end point per segment. Only segment end
            // points are used, so any shape between them is drawn as a straight chord.
            IdaComPoint2D start = polyline.StartPoint;
            // The 2D X stays X, the 2D Y becomes 3D Z, and 3D Y is fixed at the given offset.
            list.Add(new System.Windows.Media.Media3D.Point3D(start.X, offsetY, start.Y));
            foreach (ISegment2D segment in polyline.Segments)
            {
                IdaComPoint2D end = segment.EndPoint;
                list.Add(new System.Windows.Media.Media3D.Point3D(end.X, offsetY, end.Y));
            }
            return list;
        }

        /// <summary>
        /// True if the wall has a non-empty bounding box
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        private static bool HasBoundingBox(Wall2D wall)
        {
            // Used as a filter so that walls without an outer boundary, or with an empty box, do
            // not feed the axis range.
            return wall.OuterBoundary != null && !wall.OuterBoundary.BoundingBox().IsEmpty;
        }

        /// <summary>
        /// Get the scene 3D of the axes
        /// </summary>
        /// <param name="shape3D"></param>
        /// <param name="matrix"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private static GALVENO.SceneDrw3D.Scene3D GetAxesScene(SyneLin.DRDesign.Data.ReinfBarShapeData shape3D, System.Windows.Media.Media3D.Matrix3D matrix, IDRModel2D model)
        {
            GALVENO.SceneDrw3D.Scene3D scene3D = new GALVENO.SceneDrw3D.Scene3D();
            // Factor by which each non-zero axis end is pushed beyond the furthest geometry.
            double scale = 1.2;
            // The bar points set the base X range. At least one point is guaranteed by the
            // caller's check.
            double maxX = shape3D.PointList.Max((BarPoint3D barPoint) => barPoint.X);
            double minX = shape3D.PointList.Min((BarPoint3D barPoint) => barPoint.X);
            if (model != null && model.Parts != null)
            {
                // Only walls with a non-empty outer bounding box widen the X range. If no wall
                // passes the filter, the range of the bar points is kept as it is.
                maxX = Math.Max(maxX, model.Parts.OfType<Wall2D>().Where(HasBoundingBox).Select(wall => wall.OuterBoundary.BoundingBox().Right).DefaultIfEmpty(maxX).Max());
                minX = Math.Min(minX, model.Parts.OfType<Wall2D>().Where(HasBoundingBox).Select(wall => wall.OuterBoundary.BoundingBox().Left).DefaultIfEmpty(minX).Min());
            }
            // A negative minimum is extended by the scale factor, and anything not below zero
            // (within 0.001) clamps the axis start to the origin. Example: bar X in [-2, 0] gives
            // minX = -2.4, and then maxX = max(0.24, 0.5) = 0.5 on the next line.
            minX = MathTasks.IsLess(minX, 0.0, 0.001) ? (scale * minX) : 0;
            // When nothing lies on the positive side, the axis end is derived from minX instead.
            // The end is then positive and at least 0.5.
            maxX = MathTasks.IsGreater(maxX, 0.0, 0.001) ? (scale * maxX) : Math.Max(-minX / 10.0, 0.5);
            // The Y range goes through the same widening and scaling as X, but walls affect it
            // only through their thickness.
            double maxY = shape3D.PointList.Max((BarPoint3D barPoint) => barPoint.Y);
            double minY = shape3D.PointList.Min((BarPoint3D barPoint) => barPoint.Y);
            if (model != null && model.Parts != null)
            {
                // The largest wall thickness widens Y on both sides: up to +thickness here and
                // down to -thickness on the next line. That is twice the ±thickness/2 extent of
                // the drawn contours.
                maxY = Math.Max(maxY, model.Parts.OfType<Wall2D>().Select(wall => wall.Thickness).DefaultIfEmpty(maxY).Max());
                // The default -minY is negated back by the leading minus, so with no walls minY is
                // left unchanged.
                minY = Math.Min(minY, -model.Parts.OfType<Wall2D>().Select(wall => wall.Thickness).DefaultIfEmpty(-minY).Max());
            }
            minY = MathTasks.IsLess(minY, 0.0, 0.001) ? (scale * minY) : 0;
            maxY = MathTasks.IsGreater(maxY, 0.0, 0.001) ? (scale * maxY) : Math.Max(-minY / 10.0, 0.5);
            double maxZ = shape3D.PointList.Max((BarPoint3D barPoint) => barPoint.Z);
            double minZ = shape3D.PointList.Min((BarPoint3D barPoint) => barPoint.Z);
            if (model != null && model.Parts != null)
            {
                // Since 2D Y maps to 3D Z, the Z range is widened from the bounding box: Bottom
                // can raise maxZ and Top can lower minZ.
                maxZ = Math.Max(maxZ, model.Parts.OfType<Wall2D>().Where(HasBoundingBox).Select(wall => wall.OuterBoundary.BoundingBox().Bottom).DefaultIfEmpty(maxZ).Max());
                minZ = Math.Min(minZ, model.Parts.OfType<Wall2D>().Where(HasBoundingBox).Select(wall => wall.OuterBoundary.BoundingBox().Top).DefaultIfEmpty(minZ).Min());
            }
            minZ = MathTasks.IsLess(minZ, 0.0, 0.001) ? (scale * minZ) : 0;
            maxZ = MathTasks.IsGreater(maxZ, 0.0, 0.001) ? (scale * maxZ) : Math.Max(-minZ / 10.0, 0.5);
            // One arrowed pen and one bold font pattern are shared by all three axes.
            CI.SceneDrw2D.Scene2D.Pen pen = ExtensionMethods.pen_width(ExtensionMethods.GetAxisColor(), -0.0002);
            pen.SetArrow(-0.003, 0.5);
            CI.SceneDrw2D.Scene2D.FontPattern fontPattern = new CI.SceneDrw2D.Scene2D.FontPattern("", ExtensionMethods.GetAxisColor(), CI.SceneDrw2D.Scene2D.FontStyle.Bold, new System.Windows.Media.Color?(ExtensionMethods.GetRed()));
            System.Windows.Media.Media3D.Point3D point3D = default(System.Windows.Media.Media3D.Point3D);
            // Each axis runs from its min to its max along one coordinate, through the origin,
            // with its letter at the arrow end. Example: bar X in [0, 3] and a wall reaching X = 5
            // give an X axis from 0 to 6.
            point3D = new System.Windows.Media.Media3D.Point3D(maxX, 0.0, 0.0);
            scene3D.Add(new System.Windows.Media.Media3D.Point3D(minX, 0.0, 0.0), point3D, pen, null);
            scene3D.Add("x", -0.004, point3D, new System.Windows.Media.Media3D.Vector3D?(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0)), 0, CI.SceneDrw2D.Scene2D.TextAlign.vCenterLeft, fontPattern);
            point3D = new System.Windows.Media.Media3D.Point3D(0.0, maxY, 0.0);
            scene3D.Add(new System.Windows.Media.Media3D.Point3D(0.0, minY, 0.0), point3D, pen, null);
            // The y letter uses centred alignment, while the x and z letters are left-aligned.
            scene3D.Add("y", -0.004, point3D, new System.Windows.Media.Media3D.Vector3D?(new System.Windows.Media.Media3D.Vector3D(0.0, 1.0, 0.0)), 0, CI.SceneDrw2D.Scene2D.TextAlign.vCenterCenter, fontPattern);
            point3D = new System.Windows.Media.Media3D.Point3D(0.0, 0.0, maxZ);
            scene3D.Add(new System.Windows.Media.Media3D.Point3D(0.0, 0.0, minZ), point3D, pen, null);
            scene3D.Add("z", -0.004, point3D, new System.Windows.Media.Media3D.Vector3D?(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0)), 0, CI.SceneDrw2D.Scene2D.TextAlign.vCenterLeft, fontPattern);
            return scene3D;
        }

        /// <summary>
        /// Get coordinate labels of the bar shape points and their projections to the planes
        /// </summary>
        /// <param name="shape3D"></param>
        /// <param name="matrix"></param>
        /// <returns></returns>
        private static GALVENO.SceneDrw3D.Scene3D GetPointLabelsScene(SyneLin.DRDesign.Data.ReinfBarShapeData shape3D, System.Windows.Media.Media3D.Matrix3D matrix)
        {
            List<double> xValues = new List<double>();
            List<double> yValues = new List<double>();
            List<double> zValues = new List<double>();
            GALVENO.SceneDrw3D.Scene3D scene3D = new GALVENO.SceneDrw3D.Scene3D();
            CI.SceneDrw2D.Scene2D.Pen pen = ExtensionMethods.pen_width(ExtensionMethods.GetContourColor(), -0.00025);
            pen.LineThickness = -0.0005;
            CI.SceneDrw2D.Scene2D.FontPattern font = new CI.SceneDrw2D.Scene2D.FontPattern("", ExtensionMethods.GetAxisColor(), CI.SceneDrw2D.Scene2D.FontStyle.Bold, new System.Windows.Media.Color?(ExtensionMethods.GetRed()));

            // Each point gets lines projecting it onto the coordinate planes and axes. For a point
            // with all three coordinates non-zero, the X, Y and Z blocks add three lines each.
            // These nine edges form the box between the origin and the point, leaving out the
            // three edges that lie on the axes.
            foreach (BarPoint3D barPoint in shape3D.PointList)
            {
                // The X block drops X to zero, drawing lines parallel to the X axis. A coordinate
                // within 1e-6 of zero counts as zero, so it produces no line and no label.
                if (!MathTasks.IsZero(barPoint.X, 1E-06))
                {
                    if (!MathTasks.IsZero(barPoint.Y, 1E-06))
                    {
                        if (!MathTasks.IsZero(barPoint.Z, 1E-06))
                        {
                            scene3D.Add(new System.Windows.Media.Media3D.Point3D(barPoint.X, barPoint.Y, barPoint.Z), new System.Windows.Media.Media3D.Point3D(0.0, barPoint.Y, barPoint.Z), pen, null);
                        }
                        // This line runs in the z = 0 plane. Example: point (1, 2, 0) gives this
                        // line from (1, 2, 0) to (0, 2, 0), and the Y block gives one from (1, 2,
                        // 0) to (1, 0, 0), which together outline a rectangle in the XY plane.
                        scene3D.Add(new System.Windows.Media.Media3D.Point3D(barPoint.X, barPoint.Y, 0.0), new System.Windows.Media.Media3D.Point3D(0.0, barPoint.Y, 0.0), pen, null);
                    }
                    if (!MathTasks.IsZero(barPoint.Z, 1E-06))
                    {
                        scene3D.Add(new System.Windows.Media.Media3D.Point3D(barPoint.X, 0.0, barPoint.Z), new System.Windows.Media.Media3D.Point3D(0.0, 0.0, barPoint.Z), pen, null);
                    }
                    // Distinct X values are collected with a tolerance of 1e-6. When values are
                    // that close, the first one seen is kept and the others get no label of their
                    // own.
                    if (!xValues.Any(value => MathTasks.AreEqual(value, barPoint.X, 1E-06)))
                    {
                        xValues.Add(barPoint.X);
                    }
                }
                // The Y block mirrors the X block but drops Y to zero, drawing lines parallel to
                // the Y axis.
                if (!MathTasks.IsZero(barPoint.Y, 1E-06))
                {
                    if (!MathTasks.IsZero(barPoint.X, 1E-06))
                    {
                        if (!MathTasks.IsZero(barPoint.Z, 1E-06))
                        {
                            scene3D.Add(new System.Windows.Media.Media3D.Point3D(barPoint.X, barPoint.Y, barPoint.Z), new System.Windows.Media.Media3D.Point3D(barPoint.X, 0.0, barPoint.Z), pen, null);
                        }
                        scene3D.Add(new System.Windows.Media.Media3D.Point3D(barPoint.X, barPoint.Y, 0.0), new System.Windows.Media.Media3D.Point3D(barPoint.X, 0.0, 0.0), pen, null);
                    }
                    if (!MathTasks.IsZero(barPoint.Z, 1E-06))
                    {
                        scene3D.Add(new System.Windows.Media.Media3D.Point3D(0.0, barPoint.Y, barPoint.Z), new System.Windows.Media.Media3D.Point3D(0.0, 0.0, barPoint.Z), pen, null);
                    }
                    if (!yValues.Any(value => MathTasks.AreEqual(value, barPoint.Y, 1E-06)))
                    {
                        yValues.Add(barPoint.Y);
                    }
                }
                // The Z block drops Z to zero. Its first line joins the point to its footprint in
                // the z = 0 plane.
                if (!MathTasks.IsZero(barPoint.Z, 1E-06))
                {
                    if (!MathTasks.IsZero(barPoint.X, 1E-06))
                    {
                        if (!MathTasks.IsZero(barPoint.Y, 1E-06))
                        {
                            scene3D.Add(new System.Windows.Media.Media3D.Point3D(barPoint.X, barPoint.Y, barPoint.Z), new System.Windows.Media.Media3D.Point3D(barPoint.X, barPoint.Y, 0.0), pen, null);
                        }
                        scene3D.Add(new System.Windows.Media.Media3D.Point3D(barPoint.X, 0.0, barPoint.Z), new System.Windows.Media.Media3D.Point3D(barPoint.X, 0.0, 0.0), pen, null);
                    }
                    if (!MathTasks.IsZero(barPoint.Y, 1E-06))
                    {
                        scene3D.Add(new System.Windows.Media.Media3D.Point3D(0.0, barPoint.Y, barPoint.Z), new System.Windows.Media.Media3D.Point3D(0.0, barPoint.Y, 0.0), pen, null);
                    }
                    if (!zValues.Any(value => MathTasks.AreEqual(value, barPoint.Z, 1E-06)))
                    {
                        zValues.Add(barPoint.Z);
                    }
                }
            }

            // The same offset value is passed to every label Add call below.
            double diameterOffset = -0.003;
            CI.Common.UnitConverters.GLConverter l2SI = ExtensionMethods.GetL2SI();

            // Each distinct non-zero X coordinate is labelled once on the X axis at its own
            // position.
            foreach (double xValue in xValues)
            {
                // Every axis value is converted with the same converter and the Length unit before
                // it becomes label text.
                string label = (string)l2SI.Convert(xValue, typeof(double), new IL2SIParams
                {
                    uom = UOM.Length
                }, null);
                scene3D.Add(label, diameterOffset, new System.Windows.Media.Media3D.Point3D(xValue, 0.0, 0.0), new System.Windows.Media.Media3D.Vector3D?(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0)), 0, CI.SceneDrw2D.Scene2D.TextAlign.vCenterLeft, font);
            }

            foreach (double yValue in yValues)
            {
                string label2 = (string)l2SI.Convert(yValue, typeof(double), new IL2SIParams
                {
                    uom = UOM.Length
                }, null);
                // Y values are placed on the Y axis with the same direction vector (0, 0, 1) as
                // the X labels.
                scene3D.Add(label2, diameterOffset, new System.Windows.Media.Media3D.Point3D(0.0, yValue, 0.0), new System.Windows.Media.Media3D.Vector3D?(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0)), 0, CI.SceneDrw2D.Scene2D.TextAlign.vCenterLeft, font);
            }


            foreach (double zValue in zValues)
            {
                string label3 = (string)l2SI.Convert(zValue, typeof(double), new IL2SIParams
                {
                    uom = UOM.Length
                }, null);
                // Z labels use direction (1, 1, 0) instead of (0, 0, 1), because (0, 0, 1) would
                // point along the Z axis on which they sit.
                scene3D.Add(label3, diameterOffset, new System.Windows.Media.Media3D.Point3D(0.0, 0.0, zValue), new System.Windows.Media.Media3D.Vector3D?(new System.Windows.Media.Media3D.Vector3D(1.0, 1.0, 0.0)), 0, CI.SceneDrw2D.Scene2D.TextAlign.vCenterLeft, font);
            }


            return scene3D;
        }

    }
}
