/*
 * Draws tendons into a 2D scene and computes size measures for member labels, dimensions and load
 * arrows. DrawTendonSet draws the tendons through DrawEachTendon and then hands the first tendon
 * to PresentPrestressingTendon. DrawEachTendon first tries TryDrawTendon, which finds the first
 * model group carrying an IPrestressingTendonDataParam attribute, asks the model for that tendon
 * profile, draws it into a separate sub-scene and embeds it as a logical member. Only when no
 * profile is found does it render every tendon one by one through DrawTendonPart and
 * Tendon2DPresenter. The scale helpers all derive from the largest bounding box of a member's
 * parts.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Adds two short ticks perpendicular to the member line: one at its start point with
        /// length cover, across the first segment's tangent, and one at the end of the last segment
        /// with length width, across that segment's reversed tangent. For example, with cover 0.1
        /// the start tick runs from P - 0.05·normal to P + 0.05·normal.
        /// </summary>
        private static void DrawTendonArrows(Matrix transform, PostTendon2D tendonParabolic, Color color, Scene2D sceneModel_2D)
        {
            Scene2D.Pen pen;
            Color posColor = color;

            pen = Scene2D.Pen.Create(posColor, -0.002);

            double cover = Math.Abs(tendonParabolic.Cover);
            double width = Math.Abs(tendonParabolic.Width);

            IPolyLine2D polyline = tendonParabolic.MemberLine;

            Point P = Model2DHelper.ToScenePoint(polyline.StartPoint);

            Vector normal = Model2DHelper.GetPerpendicular(polyline.Segments[0].GetTangentOnSegment(ref P, 0.0));
            Model2DHelper.AddLine(sceneModel_2D, P - normal * cover / 2, P + normal * cover / 2, null, null);

            if (polyline.Segments.Count > 1)
            {
                // With several segments, P moves to the start of the last segment so that the
                // tangent below is taken on that segment; with one segment P is already its start
                // point.
                P = Model2DHelper.ToScenePoint(polyline.Segments[polyline.Segments.Count - 2].EndPoint);
            }

            normal = Model2DHelper.GetPerpendicular(polyline.Segments[polyline.Segments.Count - 1].GetTangentOnSegment(ref P, 1.0) * -1.0);
            ISceneItem lineAfter = Model2DHelper.AddLine(
                sceneModel_2D,
                Model2DHelper.ToScenePoint(polyline.Segments[polyline.Segments.Count - 1].EndPoint - normal * width / 2),
                Model2DHelper.ToScenePoint(polyline.Segments[polyline.Segments.Count - 1].EndPoint + normal * width / 2),
                null,
                null);
        }

        /// <summary>
        /// Does nothing for a null or empty polyline; the tendon is attached to the drawn item only
        /// for an idle tendon.
        /// </summary>
        private static void DrawTendonPolyline(Matrix transform, Scene2D sceneModel_2D, Scene2D.Pen pen, Model2DBase tendon, IPolyLine2D polyline, double cover, Color color, bool idleTendon)
        {
            if (polyline == null || polyline.Segments.Count == 0)
            {
                return;
            }
            DrawPolyLineItem(sceneModel_2D, transform, polyline, pen, idleTendon ? tendon : null, true);
        }

        private static void DrawTendonSet(IDRModel2D model, Scene2D sceneModel_2D, DRModel2DPresenterSetup setup, IEnumerable<ITendon2D> tendons, bool idleTendon, bool renderOnlyDefaultStage)
        {
            DrawEachTendon(model, sceneModel_2D, setup, tendons, renderOnlyDefaultStage);
            // For an empty sequence this is null, and it is still passed on.
            ITendon2D tendonMain = tendons.FirstOrDefault();
            PresentPrestressingTendon(model, sceneModel_2D, setup, tendonMain);
        }

        private static void DrawEachTendon(IDRModel2D model2D, Scene2D sceneModel_2D, DRModel2DPresenterSetup setup, IEnumerable<ITendon2D> tendons, bool renderOnlyDefaultStage)
        {
            // A tendon drawn from the model profile replaces the per-tendon rendering below.
            if (TryDrawTendon(model2D, sceneModel_2D, setup, tendons, renderOnlyDefaultStage))
            {
                return;
            }

            bool extraThick = SetupAreTendonProfilesExtraThick(setup);
            Matrix transform = SetupGetModelTransformation(setup);



            foreach (ITendon2D tendon in tendons)
            {
                // Each tendon gets its own visibility condition, looked up by its Id.
                Func<bool> renderingCondition = QueryGetConditionForTendonRendering(model2D, tendon.Id);
                // With idleTendon and renderOnlyDefaultStage both false, DrawTendonPart keeps the
                // per-tendon colour and uses the tendon's own cover as pen thickness.
                DrawTendonPart(
                    transform,
                    tendon,
                    sceneModel_2D,
                    false,
                    SetupGetTendonColor(tendon, setup),
                    SetupGetTendonColor(setup),
                    extraThick,
                    renderingCondition,
                    false);
            }
        }

        /// <summary>
        /// Returns the profile polyline or null. Null results when no tendon is a Tendon2D, no
        /// group has the tendon attribute, or the group has no attribute data. The group is chosen
        /// without regard to which tendon is first; the tendon only has to exist.
        /// </summary>
        public static IPolyLine2D GetInputPolylineOfTendon(IDRModel2D model, IEnumerable<Tendon2D> tendons, bool inclEnds = false)
        {
            Tendon2D tendon = tendons.OfType<Tendon2D>().FirstOrDefault();
            Model2DGroup group = tendon != null ? model.GetGroupCollection2D().FirstOrDefault(f => f.HasAttribute<IPrestressingTendonDataParam>()) : null;
            IPolyLine2D polyLine2D = null;

            if (group != null)
            {
                if (group.HasAttribute<IPrestressingTendonDataParam>())
                {
                    IEnumerable<IPrestressingTendonDataParam> tendonAttributes = group.GetAttributesOfType<IPrestressingTendonDataParam>();
                    IPrestressingTendonDataParam tendonData = tendonAttributes != null ? tendonAttributes.FirstOrDefault() : null;
                    if (tendonData != null)
                    {
                        polyLine2D = model.GetTendonProfile(tendonData, inclEnds);
                    }
                }
            }

            return polyLine2D;
        }

        internal static IRegion2D GetTendonRegion(IDRModel2D model, ITendon2D tendon)
        {
            return model.GetInletRegion2D(tendon);
        }

        /// <summary>
        /// Returns true only when the model supplies a tendon profile, with ends included, and it
        /// has been drawn; false lets DrawEachTendon fall back to drawing each tendon.
        /// </summary>
        private static bool TryDrawTendon(IDRModel2D model, Scene2D sceneModel_2D, DRModel2DPresenterSetup setup, IEnumerable<ITendon2D> tendons, bool renderOnlyDefaultStage)
        {
            Matrix transform = SetupGetModelTransformation(setup);

            Tendon2D tendon = tendons.OfType<Tendon2D>().FirstOrDefault();
            Model2DGroup group = tendon != null ? model.GetGroupCollection2D().FirstOrDefault(f => f.HasAttribute<IPrestressingTendonDataParam>()) : null;
            if (group != null && group.HasAttribute<IPrestressingTendonDataParam>())
            {
                IEnumerable<IPrestressingTendonDataParam> tendonAttributes = group.GetAttributesOfType<IPrestressingTendonDataParam>();
                IPrestressingTendonDataParam tendonData = tendonAttributes != null ? tendonAttributes.FirstOrDefault() : null;
                if (tendonData != null)
                {
                    IPolyLine2D polyLine2D = model.GetTendonProfile(tendonData, true);
                    if (polyLine2D != null)
                    {
                        // The profile parts go into a fresh scene so that they can be added as one
                        // logical member, keyed by the tendon's LocalIndex and Guid string.
                        Scene2D sceneModelDB_2D = new Scene2D();
                        Scene2D.Pen pen = Scene2D.Pen.Create(SetupGetTendonColor(setup), tendon.Thickness);

                        DrawPostTendonParts(transform, sceneModelDB_2D, pen, tendon, polyLine2D, SetupGetTendonColor(setup), renderOnlyDefaultStage);

                        // The tendon object is attached to the member only when rendering the
                        // default stage alone.
                        ISceneItem sceneItemParabolic = Model2DHelper.AddLogicalMember(sceneModel_2D, sceneModelDB_2D, 1.0, 0.0, new Point(), tendon.LocalIndex, renderOnlyDefaultStage ? tendon : null, tendon.Guid.ToString());
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns cover unchanged unless only the default stage is rendered, in which case a fixed
        /// thickness replaces it.
        /// </summary>
        internal static double GetPenThickness(double cover, bool renderOnlyDefaultStage)
        {
            if (renderOnlyDefaultStage)
            {
                cover = -0.0001;
            }

            return cover;
        }

        internal static void DrawTendonPart(Matrix transform, ITendon2D tendon2D, Scene2D sceneModel_2D, bool idleTendon, Color colorWhenInactive, Color colorWhenActive, bool extraThick, Func<bool> renderingCondition, bool renderOnlyDefaultStage)
        {
            //No tendon -> nothing to do
            if(tendon2D == null)
            {
                return;
            }

            double cover = GetPenThickness(tendon2D.Cover, renderOnlyDefaultStage);

            // An idle tendon is drawn in the active colour, so RenderTendon receives only the
            // colour chosen here.
            colorWhenInactive = idleTendon ? colorWhenActive : colorWhenInactive;
            Tendon2DPresenter.RenderTendon(transform, tendon2D, sceneModel_2D, idleTendon, colorWhenInactive, cover, extraThick, renderingCondition);
        }

        /// <summary>
        /// One twentieth of the member's larger dimension; a largest part of 4 × 1 gives a step of
        /// 0.2.
        /// </summary>
        private static double GetMemberLabelStep(DRMember2D member)
        {
            return GetDimensionToCalcScale(member, true) / 20.0;
        }

        private static double GetMemberDimensionStep(DRMember2D member)
        {
            return GetDimensionToCalcScale(member, true) / 20.0;
        }

        /// <summary>
        /// Takes the largest width and the largest height over all MemberPart2D bounding boxes,
        /// then returns the larger of the two (maximum) or the smaller of the two. For parts 4 × 1
        /// and 2 × 3, this gives maxWidth 4 and maxHeight 3, so the result is 4, or 3. With no such
        /// parts both stay NaN and NaN is returned.
        /// </summary>
        public static double GetDimensionToCalcScale(DRMember2D member, bool maximum = true)
        {
            double maxWidth = double.NaN;
            double maxHeight = double.NaN;

            foreach (MemberPart2D part in member.Parts.OfType<MemberPart2D>())
            {
                Rect bounds = part.Polygon3D.Get2D().BoundingBox;
                maxWidth = double.IsNaN(maxWidth) ? bounds.Width : Math.Max(maxWidth, bounds.Width);
                maxHeight = double.IsNaN(maxHeight) ? bounds.Height : Math.Max(maxHeight, bounds.Height);
            }

            return maximum ? Math.Max(maxWidth, maxHeight) : Math.Min(maxWidth, maxHeight);
        }

        public static double GetScaleLoads(DRMember2D member)
        {
            // Ten percent of the member's larger dimension; 4 gives 0.4.
            double dimensionToCalcScale = GetDimensionToCalcScale(member);
            return dimensionToCalcScale * 0.1;
        }

        public static double GetLoadsArrowDistances(double scaleLoads, double scale)
        {
            // Half of the product; scaleLoads 0.4 and scale 2 give 0.4.
            return scaleLoads * scale * 0.5;
        }

        /// <summary>
        /// Returns 0 when maxValueAbs is about zero, otherwise the coefficient is multiplied by
        /// scale at the end.
        /// </summary>
        public static double GetLoadArrowSizeCoefficient(double valueAbs, double maxValueAbs, double scale, double weight)
        {
            double result = 0.0;
            if (!maxValueAbs.IsZero(1e-9))
            {
                // A positive weight maps values linearly onto [weight, 1]: weight 0.3, value 5 and
                // max 10 give 0.3 + 0.7·0.5 = 0.65.
                if (weight.IsGreater(0.0, 1e-10))
                {
                    result = weight + (1 - weight) * valueAbs / maxValueAbs;
                }
                else
                {
                    // A weight of zero or less sets a cut-off of -weight times the maximum: weight
                    // -0.2 and max 10 give 2, so value 1 stays 0 and value 5 gives 0.5.
                    double thresholdValue = maxValueAbs * (0.0 - weight);
                    if (valueAbs.IsGreaterOrEqual(thresholdValue, 1e-10))
                    {
                        result = valueAbs / maxValueAbs;
                    }
                }
            }
            result *= scale;
            return result;
        }
    }
}
