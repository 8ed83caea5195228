/*
 * Draws 2D tendon geometry into a Scene2D according to a presenter setup. Tendons can be drawn
 * whole, or clipped to the outlines of chosen walls. Prestressing input can be drawn as dashed
 * polylines located relative to walls. Each tendon is built in its own child scene, which holds
 * the polyline, the direction arrows for post-tensioned tendons and, when selected, the anchors.
 * That child scene is then attached to the parent scene with the tendon's 3D object for selection.
 * Scale matrices and colours come from setup helpers, so the drawing depends only on the model and
 * the setup passed in.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Presenter do modelu 2D
    /// </summary>
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Vykreslí kabely rozdělené na části podle obrysů vybraných stěn.
        /// </summary>
        public static void PresentTendonInParts(
            IDRModel2D model,
            Scene2D scene,
            DRModel2DPresenterSetup drawingSetup)
        {
            if (!drawingSetup.ShowTendons) return;

            // With no wall filter configured, the whole-tendon overload draws everything instead
            // of clipped parts.
            if (drawingSetup.TendonPartWallIds == null || drawingSetup.TendonPartWallIds.Count == 0)
            {
                DrawTendonPart(model, scene, drawingSetup, true);
                new Scene2D();

                return;
            }

            // Only Wall2D walls whose ID is listed in the setup are kept, and Distinct stops a
            // wall listed twice from being clipped against twice.
            var connWallIds = model.Data.Walls.OfType<Wall2D>().Where(w => drawingSetup.TendonPartWallIds.Contains(w.ID)).Select(w => w.ID).Distinct();
            if (connWallIds == null || !connWallIds.Any())
            {
                DrawTendonPart(model, scene, drawingSetup, true);
                var s = new Scene2D();
                return;
            }

            var wallLines = new List<IRegion2D>();

            // Walls whose polyline cannot be resolved are skipped, so the fallback below also
            // covers a case where every listed wall lacks geometry.
            foreach (var connWallId in connWallIds)
            {
                var polyLine = model.GetPolyLineFromWallID(connWallId);
                if (polyLine != null)
                    wallLines.Add(new Region2D(polyLine));
            }

            if (wallLines.Count == 0)
            {
                DrawTendonPart(model, scene, drawingSetup, true);
                var s = new Scene2D();
                return;
            }
            // The scale matrix is computed once here and shared by every clipped part.
            Matrix matrixScale = GetMatrixScale(drawingSetup);

            foreach (var tendon in model.Data.Tendons)
            {
                var penColor = GetTendonColor(tendon, drawingSetup);
                // Each tendon polyline is cut against all wall regions, which can give several
                // separate pieces per tendon; a tendon outside every region gives none and is not
                // drawn.
                var polyLines = wallLines.ClipPolyLine(tendon.PolyLine);
                if (polyLines != null && polyLines.Count > 0)
                {
                    foreach (var polyLine in polyLines)
                    {
                        // Parts are drawn unselected, untagged and without a reverse-normal
                        // callback, with pen thickness derived from the tendon diameter and the
                        // setup's thickness scale.
                        DrawTendonPart(matrixScale, (ITendon2D)tendon, polyLine, scene, false, penColor, GetPenThickness(tendon.Diameter, drawingSetup.ScaleThickness), false, null);
                    }
                }
            }
        }

        /// <summary>
        /// Zobrazí parametrickou křivku kabelu dle nastavení
        /// </summary>
        private static void PresentPrestressingTendon(
            IDRModel2D model,
            Scene2D scene,
            DRModel2DPresenterSetup drawingSetup,
            ITendon2D tendon)
        {
            // Casting to object compares the reference itself, so any overloaded equality operator
            // on the tendon type is bypassed.
            if ((object)tendon == null)
                return;

            GetMatrixScale(drawingSetup);
            GetTendonColor(drawingSetup);

            // The first model group whose attribute IDs include the tendon definition's ID
            // supplies the prestressing data; if no group matches, nothing is drawn.
            var grp = model.Data.ModelGroups.FirstOrDefault(g => g.AttributeIDs.Contains(tendon.TendonDefinition.ID));
            if (grp != null)
            {
                if (grp.HasAttribute<IPrestressingTendonDataParam>())
                {
                    var tendonDataParam = grp.GetAttributesOfType<IPrestressingTendonDataParam>()?.FirstOrDefault();
                    if (tendonDataParam != null)
                    {
                        PresentPrestressingData(model, scene, drawingSetup, tendonDataParam);
                    }
                }
            }
        }

        private static void PresentPrestressingData(
          IDRModel2D model,
          Scene2D scene,
          DRModel2DPresenterSetup drawingSetup,
          IPrestressingTendonDataParam tendonParam)
        {
            var penColor = GetTendonColor(drawingSetup);
            // The same list is handed to every point lookup in this call, so the lookups share it
            // within one presentation.
            var usedIds = new List<int>();
            Matrix matrixScale = GetMatrixScale(drawingSetup);

            // Only the two shape types in this switch draw anything; any other value leaves the
            // scene unchanged.
            switch (tendonParam.ShapeType)
            {
                case TypeShapeInput.ShapeLineSystem:
                    PresentRelativeInputPoints(model, scene, drawingSetup, usedIds, tendonParam.ShapeLineSystemDefinition.FirstTendonOffset);
                    break;
                case TypeShapeInput.ShapeSingleShape:
                    switch (tendonParam.LineReinfType)
                    {
                        case LineReinfTypeInput.Line:
                            // A single shape laid out along a line is drawn at both its first and
                            // last tendon offsets, while a point layout uses the first offset
                            // only.
                            PresentRelativeInputPoints(model, scene, drawingSetup, usedIds, tendonParam.ShapeLineSystemDefinition.FirstTendonOffset);
                            PresentRelativeInputPoints(model, scene, drawingSetup, usedIds, tendonParam.ShapeLineSystemDefinition.LastTendonOffset);
                            break;
                        case LineReinfTypeInput.Point:
                            PresentRelativeInputPoints(model, scene, drawingSetup, usedIds, tendonParam.ShapeLineSystemDefinition.FirstTendonOffset);
                            break;
                    }
                    break;
            }
        }

        private static void PresentRelativeInputPoints(
          IDRModel2D model,
          Scene2D scene,
          DRModel2DPresenterSetup drawingSetup,
          IList<int> usedIds,
          IRelativeInputPointParam firstTendonOffset)
        {
            Matrix matrixScale = GetMatrixScale(drawingSetup);
            var penColor = GetTendonColor(drawingSetup);
            int wallId = -1;
            Matrix wallMatrix = new Matrix();
            // The initial wallId and wallMatrix values are overwritten by the out parameters;
            // wallMatrix is then passed to the drawing as the transform for the found polyline.
            var polyLine = FindTendonPolyLine(model, firstTendonOffset, usedIds, out wallId, out wallMatrix);

            if (polyLine != null)
            {
                // Input points are drawn dashed, with the offset's own diameter, to set them apart
                // from solid tendon lines.
                DrawPolyLine(matrixScale, scene, polyLine, DashStyles.Dash,
                    penColor, firstTendonOffset.Diameter, wallMatrix, null);
            }
        }

        private static bool IsSetupValid(DRModel2DPresenterSetup drawingSetup)
        {
            // True only when both conditions hold: OnlyMainRatio must be positive and the
            // "ShapeIsoCurveLength" label visible; for example, OnlyMainRatio = 0 gives false
            // whatever labels are shown.
            if (drawingSetup.OnlyMainRatio > 0)
            {
                return drawingSetup.VisibleTendonObjectLabels
                    .Contains("ShapeIsoCurveLength");
            }

            return false;
        }

        /// <summary>
        /// Zobrazí kabel do sceny.
        /// </summary>
        public static void PresentTendon(
            Matrix matrixScale,
            ITendon2D tendon,
            Scene2D scene,
            bool isSelected,
            Color color,
            double penThickness,
            bool addTagObject,
            Func<bool> reverseEndTypeNormalVectorFuncs)
        {
            // Only Tendon2D instances are drawn, using their non-stretched iso curve; any other
            // ITendon2D implementation produces nothing.
            if (tendon is Tendon2D tendonModel)
                DrawTendonPart(matrixScale, tendon,
                    tendonModel.GetTendonIsoCurveNoStretched(),
                    scene, isSelected, color, penThickness,
                    addTagObject, reverseEndTypeNormalVectorFuncs);
        }

        /// <summary>
        /// Zobrazí prolomenou čáru kabelu do sceny.
        /// </summary>
        private static void DrawTendonPart(
            Matrix matrixScale,
            ITendon2D tendon,
            IPolyLine2D polyline,
            Scene2D scene,
            bool isSelected,
            Color color,
            double penThickness,
            bool addTagObject,
            Func<bool> reverseEndTypeNormalVectorFuncs)
        {
            if (tendon == null || polyline == null)
                return;

            var pen = new Scene2D.Pen(color, penThickness);
            // Everything for this tendon goes into a child scene first, so it is added to the
            // parent as one selectable item.
            var item = new Scene2D();

            // Selected tendons also get their anchors drawn; unselected ones get only the line
            // and, for post-tensioned tendons, the arrows.
            if (isSelected)
            {
                DrawPostTendonParts(matrixScale, item, pen, tendon, polyline, color, addTagObject);
            }
            else
            {
                DrawPolyLineItem(item, matrixScale, polyline, pen, addTagObject ? tendon : null, true);

                if (tendon is PostTendon2D tendonPost)
                    DrawTendonArrows(matrixScale, tendonPost, pen.Color, item);
            }

            // The child scene is registered with tendon.Tendon3D as its selection object, and the
            // tendon itself is attached only when addTagObject is set.
            scene.AddItemSceneSelect(
                    item,
                    1d,
                    0d,
                    new Point(),
                    tendon.Tendon3D,
                    addTagObject ? tendon : null,
                    "");
        }

        /// <summary>
        /// Vykreslí geometrii kabelu vč. jeho kotev
        /// </summary>
        private static void DrawPostTendonParts(
            Matrix matrixScale,
            Scene2D scene,
            Scene2D.Pen pen,
            ITendon2D tendon,
            IPolyLine2D polyLine,
            Color color,
            bool addTagObject)
        {
            // An empty vertex list returns early, so neither the line nor the anchors or arrows
            // are drawn for it.
            if (polyLine == null || polyLine.Vertices.Count == 0)
                return;

            DrawPolyLineItem(scene, matrixScale, polyLine, pen, addTagObject ? tendon : null, true);

            if (tendon is PostTendon2D tendonPost)
            {
                // Both neighbouring anchors are drawn before the arrows, each with the line's pen
                // colour.
                DrawAnchor(matrixScale, tendonPost.GetPreviousAnchor(), pen.Color, scene);
                DrawAnchor(matrixScale, tendonPost.GetNextAnchor(), pen.Color, scene);
                DrawTendonArrows(matrixScale, tendonPost, pen.Color, scene);
            }
        }

        /// <summary>
        /// Vykreslí kotvu kabelu
        /// </summary>
        private static void DrawAnchor(
            Matrix matrixScale,
            TendonAnchor2D anchor,
            Color color,
            Scene2D scene)
        {
            // An anchor is drawn only when it reports a point and that point is non-null.
            if (anchor.HasPoint())
            {
                if (anchor.GetPoint() != null)
                {
                    // A polyline built from the anchor point is turned into closed geometry below
                    // and filled.
                    IPolyLine2D pl = new PolyLine2D(anchor.GetPoint());
                    // The fill colour is derived from the pen colour with factor 0.15, giving the
                    // anchor a fill distinct from its outline.
                    var circleBrushColor = color.Interpolate(0.15);

                    var pen = new Scene2D.Pen(color, 0d);

                    // A zero-width pen with depth -0.001 sets the anchor's drawing depth slightly
                    // apart from the default.
                    pen.Depth = -0.001;
                    if (!matrixScale.IsIdentity)
                    {
                        // A transformed copy is drawn when scaling applies, leaving the original
                        // polyline untouched; with an identity matrix the transform is skipped.
                        PolyLine2D plCopy = PolyLine2D.Transform(pl, ref matrixScale);
                        scene.AddItem(PolyLine2D.GetGeom(plCopy, true),
                             pen, new SolidColorBrush(circleBrushColor), null);
                    }
                    else
                    {
                        scene.AddItem(PolyLine2D.GetGeom(pl, true),
                                pen, new SolidColorBrush(circleBrushColor), null);
                    }
                }
            }
        }
    }
}
