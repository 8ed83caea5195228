/*
 * Draws cover marks and bar dimension lines for a reinforced cross-section into 2D scenes. A cover
 * mark is a circle built from the cover value and placed at one edge of a component outline. It is
 * turned by an angle from GetAngleCoverMark, then flipped by 180 degrees when a short probe along
 * that direction falls outside the discretized outline. The dimension-line methods collect bar
 * positions into a ReinfBarsProperty list and hand it, with the section bounds, to
 * PresentHelperReinfSection. That helper fills four side scenes, which go back to the caller
 * through out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.CrossSection;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.Math;
using GALVENO.Services.Concrete.GeomElem;
using GALVENO.Services.ImportData;
using GALVENO.Geom2DClasses;
using GALVENO.Services.Concrete.GEO.Geometry2D;
using GALVENO.Services.ModelChange;
using GALVENO.Services.Concrete.Geom;
using GALVENO.Services.Concrete.GeomItem;
using GALVENO.Services.Concrete.ConcreteMaterial;
using GALVENO.Services.Concrete.SteelMaterial;
using GALVENO.Messages;
using GALVENO.Services.Messages;
using GALVENO.Messages.CrossSection;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.CrossSection.Types;
using CI.Presentation2D.CrossSection;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.Services.Concrete.Presentation2D.CrossSection;
using GALVENO.Services.Concrete.Math.Functions;
using GALVENO.Services.Concrete.Units;
using GALVENO.Services.Concrete.Assembly;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Implements static methods for reinf section presentation
    /// </summary>
    public static partial class ReinfSectionPresenter
    {

        #region Public methods

        /// <summary>
        /// Presents the cover mark at the edge with the given index of the component outline.
        /// Return true if edge cover is drawn
        /// </summary>
        private static bool PresentEdgeCoverMark(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, int inxEdge,
                                                     int idComp, CI.SceneDrw2D.Scene2D scene, double cover, 
                                                     GALVENO.Services.Concrete.ReinforcedSection.ICssEdgeCover tagObject)
        {
            System.Windows.Point centerPoint;
            // A missing component id is not an error: the method returns false and draws nothing.
            var component = reinfSection.CrossSection.Geometry.Components.FirstOrDefault(comp => comp.Id == idComp);
            if (component == null)
                return false;

            // The edge start is the outline start for edge 0, otherwise the end of the previous
            // segment; inxEdge must therefore be a valid segment index.
            centerPoint = inxEdge == 0 ? component.Shape.Outline.StartPoint : component.Shape.Outline.Segments[inxEdge - 1].EndPoint;
            // The anchor is the point halfway along edge inxEdge, measured from its start point.
            var compCenterPoint = component.Shape.Outline.Segments[inxEdge].GetPointOnSegment(ref centerPoint, 0.5);
            // For ShapeO and ShapeOHollow outlines the mark is anchored at the edge start rather
            // than the segment midpoint.
            if (component.Shape is ShapeO || component.Shape is ShapeOHollow)
                compCenterPoint = centerPoint;

            var flexColor = Colors.Blue;
            var lineColor = Colors.Black;

            var componentConcretePen = Scene2DMan.CreatePen(flexColor, 0);
            var componentConcreteBrush = Scene2DMan.CreateSolidBrush(lineColor);

            var scene2DEdgeCover = Scene2DMan.CreateScene();
            scene2DEdgeCover.DrawPath2D(Scene2DMan.CreatePath2DCircle(cover) , componentConcretePen, componentConcreteBrush, tagObject);

            // The reference centre used for orientation is the middle of the bounds of the first
            // component in the list, whatever idComp names.
            Rect bound = reinfSection.CrossSection.Geometry.Components[0].Shape.Outline.GetBounds();
            Point posPoint = new Point();

            posPoint.X = (bound.Left + bound.Right) / 2;
            posPoint.Y = (bound.Top + bound.Bottom) / 2;

            IPolygon2D polygon = new Polygon2D();
            var discretizator = new PolyLine2DDiscretizator();
            // One tile of unbounded length with a 5 degree angle step turns curved segments into
            // straight pieces, so the polygon can be used for the inside test.
            discretizator.NumberOfTiles = 1;
            discretizator.LengthOfTile = double.MaxValue;
            discretizator.Angle = 5;
            discretizator.Discretize(component.Shape.Outline, ref polygon, null);
            var pointInsidePolygon = new CI.GiCL2D.PointInsideInPolygon(Geom2DX.AdaptPointList(polygon as List<Point>));

            // GetAngleCoverMark receives the edge start, the anchor and the reference centre, in
            // that order; the result is in degrees.
            var angle = GetAngleCoverMark(centerPoint, compCenterPoint, posPoint);
            var posVAngl = PresentationMath.PolarVector(angle / 180 * System.Math.PI);
            // The probe point lies 0.001 units from the anchor along the computed direction; if it
            // is outside the outline, the mark is turned half a turn.
            var arrowLen = 0.001;
            var point1 = new System.Windows.Point(compCenterPoint.X + posVAngl.X * arrowLen, compCenterPoint.Y + posVAngl.Y * arrowLen);
            if (!pointInsidePolygon.IsInside(point1))
                angle += 180;

            var sceneEdgeCover = Scene2DMan.CreateScene();

            // The circle is rotated inside its own scene around the origin, and that scene is then
            // placed unrotated at the anchor, so the rotation pivots on the anchor.
            ISceneItem dr2DItem = sceneEdgeCover.DrawItem(scene2DEdgeCover, 1d, angle, new System.Windows.Point(0, 0));
            scene.DrawItem(sceneEdgeCover, 1, 0, compCenterPoint);
            return true;
        }

        /// <summary>
        /// Creates a 2d path for the cover in the section 
        /// </summary>
        /// <returns></returns>
        private static CI.GiCL2D.Path2D CoverArrowPatch(double cover)
        {
            // inStep is the half-width of the triangle base, so the path is a closed triangle 0.04
            // units wide at x = 0, with its tip at (cover, 0).
            double inStep = 0.02;
            List<Point> pts = new List<Point>();

            pts.Add(new Point(0, inStep));
            pts.Add(new Point(cover, 0));
            pts.Add(new Point(0, -inStep));

            var p = CI.GiCL2D.Geom2D.CreatePathFromPoints (pts, true);
            return p;
        }

        /// <summary>
        /// returns angle and angle y for cover mark
        /// </summary>
        /// <param name="startPoint">Start point point at edge of section</param>
        /// <param name="centerPoint">Center point of section</param>
        private static double GetAngleCoverMark(Point startPoint, Point centerPoint, Point compCenterPoint)
        {
            double angle = 0;

            //horizontal and vertical control
            var vector = Geom2DX.DeltaPointPoint(centerPoint, startPoint);
            if (PresentationMath.ZeroEquality(vector.X, 1e-9) || PresentationMath.ZeroEquality(vector.Y, 1e-9))
            {
                // For a vertical edge, the result is 180 when the anchor shares the reference
                // centre's X within 1e-10, and 0 otherwise.
                if (PresentationMath.ZeroEquality(vector.X, 1e-9))
                {
                    angle = PresentationMath.PointsEqual(centerPoint.X, compCenterPoint.X, 1e-10) ? 180 : 0;
                }
                else if (PresentationMath.ZeroEquality(vector.Y, 1e-9))
                {
                    // For a horizontal edge, the result is 270 when the anchor shares the
                    // reference centre's Y within 1e-10, and 90 otherwise.
                    angle = PresentationMath.PointsEqual(centerPoint.Y, compCenterPoint.Y, 1e-10) ? 270 : 90;
                }
            }
            else
            {
                // This is an exact floating-point comparison, unlike the tolerance checks around
                // it.
                if (centerPoint.X.Equals(compCenterPoint.X))
                {
                    if (PresentationMath.GreaterOrEqual(centerPoint.Y, compCenterPoint.Y, 1e-10))
                    {
                        angle = 90;
                    }
                    else
                    {
                        angle = 270;
                    }
                }
                else
                {
                    // Adding 90 to the edge slope angle gives a direction perpendicular to the
                    // edge; for example, a vector of (1, 1) gives atan(1) = 45 degrees, so 135.
                    angle = System.Math.Atan(vector.Y / vector.X) / System.Math.PI * 180 + 90;
                    if (PresentationMath.Equality(angle, 0, 1e-10))
                        angle += 180;

                    //secondary sign control
                    if (PresentationMath.NotEqual(centerPoint.Y, compCenterPoint.Y, 1e-10) || (PresentationMath.ZeroEquality(centerPoint.Y, 1e-9) && PresentationMath.NotEqual(centerPoint.X, compCenterPoint.X, 1e-10)))
                        angle += 180;
                }
            }
            return angle;
        }

        /// <summary>
        /// Control Reinf Bars group to all in the corss-section 
        /// </summary>
        private static bool AllGroupBarsInComponent(IReinfBarsGroupBase group)
        {
            // Only uniform groups whose bar type is IBarTypePosLayerOnCicleStirrup return true;
            // every other group type returns false.
            if (group is IReinfBarsGroupUniform)
            {
                if ((group as IReinfBarsGroupUniform).BarType is IBarTypePosLayerOnCicleStirrup)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Presents long reinf bars dimension lines
        /// </summary>
        /// <param name="reinfSection"></param>
        /// <param name="mySetupPresenter"></param>
        /// <param name="scene">Scene in which the presentation is drawn</param>
        /// <returns></returns>
        private static bool PresentLongReinfBarsDimLines(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, CI.SceneDrw2D.Scene2D scene, SetupPresenter mySetupPresenter)
        {
            //Side controll
            foreach (var group in reinfSection.Reinforcement.ReinforcementGroups)
            {
                // Only uniform slab groups with at least two bars get a dimension line, since one
                // bar has no spacing to dimension.
                if (group is IReinfBarsGroupUniformSlab)
                {
                    if (group.GroupBars.Count > 1)
                    {
                        var ddd = group.GroupBars[0].Point.Y;
                        // A first bar with nonzero Y puts the whole chain at the scene top; a
                        // first bar at Y = 0 puts it at the bottom.
                        bool asb = PresentationMath.NotEqual(ddd, 0, 1e-10);

                        Point[] vertices = new Point[group.GroupBars.Count];
                        foreach (var point in group.GroupBars)
                        {
                            // Each bar keeps its X and takes the chosen scene edge as Y; IndexOf
                            // places it, so a bar object listed twice fills only its first slot.
                            vertices[group.GroupBars.IndexOf(point)] = new Point(point.Point.X, asb == true ? scene.Rect.Top : scene.Rect.Bottom);
                        }
                        PresentHelperReinfSection.PresentDimLine(vertices, asb, scene, mySetupPresenter.Setup.ReinfBarsDimLines, CI.SceneDrw2D.Scene2D.DimCollectionType.Aligned);
                    }
                }
            }
            // The result is true whether or not any line was drawn.
            return true;
        }

        ///Both four sides together
        private static void DrawReinforcementDimensionLines(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, CI.SceneDrw2D.Scene2D scene, SetupPresenter mySetupPresenter, double rotation,
            out CI.SceneDrw2D.Scene2D sceneDimLeft, out CI.SceneDrw2D.Scene2D sceneDimRight, out CI.SceneDrw2D.Scene2D sceneDimTop, out CI.SceneDrw2D.Scene2D sceneDimBottom)
        {
            // Bars from every group are pooled into one coordinate list, so the four side scenes
            // dimension the whole reinforcement together.
            IList<ReinfBarsProperty> reinfCoord = new List<ReinfBarsProperty>();
            foreach (var group in reinfSection.Reinforcement.ReinforcementGroups)
            {
                foreach (var point in group.GroupBars)
                {
                    PresentHelperReinfSection.PointPosAdd(point.Point, ref reinfCoord, rotation);
                }
            }

            Rect oRect;
            // The bounds are computed for the rotation argument, while the helper also receives
            // the section's own Rotation property.
            PresentHelperReinfSection.PresentReinfBarDimension(reinfSection.CrossSection.GetBounds(rotation, out oRect), oRect, reinfSection.Rotation, scene, mySetupPresenter.Setup.ReinfBarsDimLines, reinfCoord,
                barDimLineSetting,
                out sceneDimLeft, out sceneDimRight, out sceneDimTop, out sceneDimBottom);
        }

        /// <summary>
        /// Presents one particular reinforcing bars layer dimension lines
        /// </summary>
        /// <remarks>Coordinates given to vertical/horizontal dimension lines are globail ones</remarks>
        /// <param name="reinfSection"></param>
        /// <param name="layer"></param>
        public static void DrawBarsLayerDimensionLines(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase layer, Scene2D scene,
            DimensionPresenterSetup dimensionSetup, GALVENO.Services.Concrete.ReinforcedSection.IDimLinesSetting dimSetting,
            double rotation,
            out Scene2D sceneDimLeft, out Scene2D sceneDimRight, out Scene2D sceneDimTop, out Scene2D sceneDimBottom)
        {
            // The out scenes are cleared first, so the early return for a null or empty layer
            // hands back four null scenes.
            sceneDimLeft = null;
            sceneDimRight = null;
            sceneDimTop = null;
            sceneDimBottom = null;

            if (layer == null || layer.GroupBars == null || layer.GroupBars.Count < 1)
            {
                return;
            }

            IList<ReinfBarsProperty> reinfCoord = new List<ReinfBarsProperty>();
            // Only this layer's bars are collected, using the same rotation that is passed to
            // GetBounds below.
            foreach (var bar in layer.GroupBars)
            {
                PresentHelperReinfSection.PointPosAdd(bar.Point, ref reinfCoord, rotation);
            }

            Rect oRect;
            PresentHelperReinfSection.PresentReinfBarDimension(reinfSection.CrossSection.GetBounds(rotation, out oRect),
                oRect, reinfSection.Rotation, scene, dimensionSetup, reinfCoord, dimSetting, out sceneDimLeft, out sceneDimRight, out sceneDimTop, out sceneDimBottom);
        }
        #endregion
    }

}
