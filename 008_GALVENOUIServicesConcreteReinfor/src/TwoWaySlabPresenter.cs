/*
 * Builds the 2D drawing of a two-way slab's reinforced section: plan views of the reinforcement
 * layers drawn on a unit square, cut marks and cut views, axis arrows, looped shear-bar grids and
 * text tags, all assembled as Scene2D grids and stacks. Present first collects the cut angles,
 * then builds the bottom-surface plan and the upper-surface plan. Both plans append their cut-view
 * scenes to one shared list and read the same angle list, so the call order fixes which cut scene
 * lands in which grid cell. Cut ids are the 1-based positions of angles in that list. The helpers
 * below handle fill and tag choice, segment clipping to the unit square, angle folding,
 * dimension-text sizing and circled layer numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CI.Common.GeometricalItems.Concrete;
using CI.Common.UnitConverters;
using CI.Geometry;
using CI.Geometry2D;
using CI.GiCL;
using CI.GiCL2D;
using CI.Presentation2D.CrossSection;
using GALVENO.Presentations;
using CI.Presentation2D.CrossSection.Concrete.ReinforcedConcrete;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSections;
using System.Windows;
using System.Windows.Media;
using GALVENO.TextIdProvider.BusinessService;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public static partial class TwoWaySlabPresenter
    {
        /// <summary>
        /// Multiplier applied to the dimension text size for cut headers and cut-mark labels;
        /// GetDimTextSize also converts this value to distance units as the base text size.
        /// </summary>
        private const double CutHeaderSize = 1.25d;
        /// <summary>
        /// Gap between the plan and the axis arrows (placed at -CutDist, -CutDist);
        /// DrawCssSectDimLines converts half of it to distance units as the gap beyond the
        /// section's unit width.
        /// </summary>
        private const double CutDist = 0.1d;
        /// <summary>
        /// Half-length of each dashed cut-mark segment in AddCutLineInGround, so each mark spans
        /// from -0.18 to +0.18 about its own centre.
        /// </summary>
        private const double CutLineLength = 0.18d;

        /// <summary>
        /// Lays out the whole section drawing into scene as a three-row grid. Row 0 holds the
        /// optional direction scene, row 1 the bottom-surface plan, row 2 the upper-surface plan,
        /// with cut views in columns to their left and the section name to their right. When looped
        /// shear bars exist, that grid is wrapped as the last row of a single column, with one text
        /// row per layer and an overall steel row placed above it.
        /// </summary>
        public static void Present(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, string typeTagObj, Func<object,object>viewModelProvider = null, 
            bool dimLines = true, object selObj = null, Scene2D sceneDir = null,
            bool addReinfSectionName = true)
        {
            // Copy of dimLines; below, it only selects the grid spacing.
            var tagObject = dimLines;
            var typeTagObject = typeTagObj;
            var selObject = selObj;
            // Shared output list: UpperReinfScenes and LowerReinfScene append their cut-view
            // scenes here, and its length sets the number of cut columns.
            var cutCounter = new List<Scene2D>();
            // A cut's id is its 1-based position in this angle list, so every cut mark and header
            // drawn below uses the same numbering.
            var angleCounter = GetCutAngles(reinfSection);
            var addedAngles = new List<double>();
            // Must run before LowerReinfScene so its cut scenes come first in cutCounter and fill
            // the lower indices read by the column loop.
            Scene2D horScene = UpperReinfScenes(reinfSection, mySetupPresenter, viewModelProvider, cutCounter, angleCounter, addedAngles, dimLines, typeTagObject, selObject);
            Scene2D verScene = LowerReinfScene(reinfSection, mySetupPresenter, viewModelProvider, cutCounter, angleCounter, addedAngles, dimLines, typeTagObject, selObject);
            // Rounds count/2 up, because the right side uses integer division. With 5 cut scenes,
            // 2.5 > 2 gives 3 columns; with 4 scenes, 2.0 > 2 is false and gives 2 columns.
            int colCount = cutCounter.Count / 2d > (int)(cutCounter.Count / 2) ? (int)(cutCounter.Count / 2) + 1 : (int)(cutCounter.Count / 2);
            double dimTextSize = GetDimTextSize(mySetupPresenter, dimLines);
            // Without dimension lines no cut columns are reserved, so j starts at -1 and the fill
            // loop below is skipped.
            colCount = !dimLines ? 0 : colCount;
            // Columns run from 0 to colCount-1 for cuts, then colCount for the plans and
            // colCount+1 for the section name. Row 0 is used only in the plan column.
            var arrayW = new Scene2D[3, 2 + colCount];

            // Walks j down while i goes up, so the cut scenes appear in reverse order from left to
            // right. With 5 scenes and colCount 3: column 0 gets scene 2 over nothing, column 1
            // gets scene 1 over scene 4, and column 2 gets scene 0 over scene 3. The loop leaves i
            // equal to colCount.
            int j = colCount - 1;
            int i = 0;
            while (j >= 0)
            {
                arrayW.SetValue(cutCounter[j], 1, i);
                // With an odd count, the last pair has no second scene, so its row-2 cell stays
                // empty.
                if ((j + colCount) < cutCounter.Count)
                {
                    arrayW.SetValue(cutCounter[j + colCount], 2, i);
                }

                j--;
                i++;
            }

            // Axis arrows go only onto the bottom-surface plan. That plan is null when it has no
            // layer drawing.
            if (dimLines && horScene != null)
            {
                var labelScene = GetAxisScene(mySetupPresenter, dimLines);
                // The offset is in the plan's unit-square coordinates, so the arrows sit just
                // below and left of the slab corner.
                var item = horScene.Add(labelScene, 1d, 0d, new Point(-CutDist, -CutDist), "", null);
            }
            if (sceneDir != null)
            {
                // The direction scene is wrapped and shifted up 0.7 instead of being inserted
                // directly, and it goes into row 0 of the plan column.
                var directionSceneCopy = new Scene2D();
                var item = directionSceneCopy.Add(sceneDir, 1d, 0d, new Point(0, 0.7d), "", null);
                arrayW.SetValue(directionSceneCopy, 0, i);
            }

            // i now equals colCount, the plan column. A null plan leaves the cell empty.
            arrayW.SetValue(horScene, 1, i);
            arrayW.SetValue(verScene, 2, i);
            // Moves to the column to the right of the plans, used for the section name.
            i++;

            // The name cell is filled only when both flags are set. The non-short-circuit &
            // evaluates both bools but gives the same result as &&.
            if (addReinfSectionName & dimLines)
            {
                var reinfSectName = StringResourceProvider.GetString(529) + ": " + reinfSection.Name;
                var sceneReinfName = new Scene2D();
                sceneReinfName.Add(reinfSectName, -0.005d, new Point(), 0, Scene2D.TextAlign.MiddleLeft, null, null);
                arrayW.SetValue(sceneReinfName, 1, i);
            }

            // Spacing argument for the grid insert: -0.003 when dimension lines are drawn, -0.001
            // otherwise.
            double tagObjectSpacing = tagObject ? -0.003d : -0.001d;
            // With no looped-bar group or an empty layer list, the grid goes straight into the
            // target scene; otherwise it is stacked under the looped-bar text rows.
            if (reinfSection.GetSlabLoopedBarsGroup() == null || reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Count < 1)
            {
                var item = scene.Add(arrayW, 0, new Point(0, 0), tagObjectSpacing, null);
            }
            else
            {
                var alignedScene = new Scene2D();
                var item = alignedScene.Add(arrayW, 0, new Point(0, 0), tagObjectSpacing, null);
                // A single column with Count + 2 rows: one row per looped layer, then the overall
                // steel row, then the grid itself in the last row.
                var arrayRows = new Scene2D[1, reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Count + 2];
                // j2 is decremented inside the SetValue call before the store, so the first layer
                // lands in row Count-1 and the last layer in row 0, which lists the layers in
                // reverse order.
                var j2 = reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Count;
                // tag header and data
                var unConv = new PLConverter();
                var numbConv = new PLLConverter();
                foreach (var layer in reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars)
                {
                    var layerText = new Scene2D();
                    // Bar cross-section area divided by the grid cell area s1·s2. For example, d =
                    // 0.01, s1 = s2 = 0.1 gives 7.854e-5 / 0.01 = 0.007854. When either spacing is
                    // not above zero (tolerance 1e-5), the value is 0 instead of dividing by zero.
                    var angle = !layer.XDistance.IsGreater(0d, 1e-05) || !layer.YDistance.IsGreater(0d, 1e-05) ? 0 : Math.PI * Math.Pow(layer.BarDiameter, 2) / 4 / layer.XDistance / layer.YDistance;
                    // One text line per layer, built from diameter and spacings converted by
                    // PLConverter, the material name, the ratio above converted by PLLConverter,
                    // and resource strings.
                    var text = $"{StringResourceProvider.GetString(248)}a:{unConv.Convert(layer.BarDiameter, typeof(double), null, null)} s1:{unConv.Convert(layer.XDistance, typeof(double), null, null)} s2:{unConv.Convert(layer.YDistance, typeof(double), null, null)} l:{unConv.Convert(1d, typeof(double), 15, null)} = {layer.Material.Name} {numbConv.Convert(angle, typeof(double), null, null)} m2/m lp:{unConv.Convert(1d, typeof(double), 15, null)}{StringResourceProvider.GetString(178)}";
                    var item1 = layerText.Add(text, textSize: dimTextSize, pos: new Point(0, 0), orientation: Scene2D.TextAlign.MiddleLeft);
                    arrayRows.SetValue(layerText, 0, j2 = j2 - 1);
                }

                // overall tag
                var overallReinfText = new Scene2D();
                // The overall row uses the total that SetupPresenter reports for the whole setup,
                // not a sum of the layer rows.
                var overallText = StringResourceProvider.GetString(480) + mySetupPresenter.SteelPerSquareMeter();
                var item2 = overallReinfText.Add(overallText, textSize: dimTextSize, pos: new Point(0, 0), orientation: Scene2D.TextAlign.MiddleLeft);
                // The overall text sits directly above the grid, in row Count, which is just after
                // the last layer row written by the loop.
                arrayRows.SetValue(overallReinfText, 0, reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Count);
                arrayRows.SetValue(alignedScene, 0, reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Count + 1);

                // The stacked column replaces the plain grid as the only content added to the
                // target scene in this branch.
                var item3 = scene.Add(arrayRows, 0, new Point(0, 0), -0.002d, null);
            }
        }




        /// <summary>
        /// scene for strucutral concrete mode with looped bars
        /// </summary>
        /// <param name="reinfSection"></param>
        /// <param name="scene"></param>
        /// <param name="mySetupPresenter"></param>
        public static void PresentSceneLoopedBarCreatorVM(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter)
        {
            // Fixed settings for this view: tags always on, empty type tag, no selection and no
            // view-model mapping, so every tag is a raw model object.
            bool tagObject = true;
            string typeTagObject = string.Empty;
            object selObject = null;
            Func<object, object> viewModelProvider = null;

            // Only two cuts, at 0 and π/2. GetCutId numbers them by their positions in this list.
            var cutRotation = new List<double>();
            cutRotation.Add(0);
            cutRotation.Add(Math.PI / 2);
            var angleCounter = cutRotation;

            // scene for bottom layer
            Scene2D sceneA = LayerReinfCut(reinfSection: reinfSection,
                                 layerType: SlabReinfLayer.ForBottomReinfLayerAtBottomSurface,
                                 typeTagObject: typeTagObject,
                                 viewModelProvider: viewModelProvider,
                                 selObject: selObject);

            // cut views with looped bars
            Scene2D loopedrow0Scene = LoopedBarsCutView(reinfSection, Math.PI / 2, 0d, mySetupPresenter, tagObject, typeTagObject, selObject, viewModelProvider, true);

            // Same call as loopedrow0Scene with the two angles swapped, giving the perpendicular
            // looped-bar cut.
            Scene2D sceneC = LoopedBarsCutView(reinfSection, 0d, Math.PI / 2, mySetupPresenter, tagObject, typeTagObject, selObject, viewModelProvider, true);


            // cut for A
            double dimTextSize = GetDimTextSize(mySetupPresenter, true);
            // Draws a cut mark for each of the two angles on the bottom-surface plan, numbered
            // with the same ids used in the headers below.
            foreach (var cutPos in angleCounter)
            {
                AddCutLineInGround(cutPos, sceneA, GetCutId(angleCounter, cutPos), mySetupPresenter, tagObject);
            }

            var axisScene = GetAxisScene(mySetupPresenter, tagObject);
            // The axis arrows are offset by CutDist below and left of the unit-square plan, as in
            // Present.
            var axisItem = sceneA.Add(axisScene, 1d, 0d, new Point(-CutDist, -CutDist), "", null);

            // scene for cut for A
            var sceneTextX = new Scene2D();
            // The header text places the cut id twice between resource strings, matching the label
            // that AddCutLineInGround writes beside the cut mark.
            int cutIdX = GetCutId(angleCounter, Math.PI / 2);
            sceneTextX.Add(text: StringResourceProvider.GetString(34) + StringResourceProvider.GetString(112) + cutIdX + StringResourceProvider.GetString(368) + cutIdX + StringResourceProvider.GetString(489),
                           textSize: dimTextSize * CutHeaderSize,
                           pos: new Point(0, 0),
                           orientation: Scene2D.TextAlign.BottomLeft);

            // scene for cut for C
            var sceneTextY = new Scene2D();
            int cutIdY = GetCutId(angleCounter, 0d);
            // This header uses the positional overload so it can pass a 90° rotation, and it sits
            // in the cell left of sceneC.
            sceneTextY.Add(StringResourceProvider.GetString(34) + StringResourceProvider.GetString(112) + cutIdY + StringResourceProvider.GetString(368) + cutIdY + StringResourceProvider.GetString(489),
                           dimTextSize * CutHeaderSize,
                           new Point(0, 0),
                           90d,
                           Scene2D.TextAlign.TopLeft,
                           null,
                           null);

            // table
            // rows 0-looped bars 
            Scene2D[,] arrayRows = new Scene2D[3, 3];

            // Grid layout: row 0 holds the looped cut, its header and the plan; row 1 holds only
            // the rotated header in column 2; row 2 holds only sceneC in column 2. All other cells
            // stay null.
            arrayRows.SetValue(loopedrow0Scene, 0, 0);
            arrayRows.SetValue(sceneTextX, 0, 1);
            arrayRows.SetValue(sceneA, 0, 2);

            arrayRows.SetValue(sceneTextY, 1, 2);

            arrayRows.SetValue(sceneC, 2, 2);

            // scene
            double tagObjectSpacing = tagObject ? -0.003d : -0.001d;
            // The grid is inserted at the origin with the same tag-dependent spacing used by
            // Present.
            var item = scene.Add(arrayRows, 0, new Point(0, 0), tagObjectSpacing, null);
        }






        /// <summary>
        /// Builds the bottom-surface plan stacked over its header. As a side effect, it appends the
        /// π/2 cut view (with its header) and any cuts from AddCutsOnSmallScene to cutSceneList.
        /// Here the parameter named cutCounter is the list of cut angles, not the scene list.
        /// Returns null, having appended nothing, when the layer drawing is null.
        /// </summary>
        private static Scene2D UpperReinfScenes(IReinforcedSection reinfSection, SetupPresenter setupPresent, Func<object, object> viewModelProvider, IList<Scene2D> cutSceneList, IList<double> cutCounter, IList<double> addedAngles, bool drawDimLines, string typeTagObject, object selObject)
        {
            // X cut for bottom bars
            var XCutTopBars = LayerReinfCut(reinfSection: reinfSection,
                                         layerType: SlabReinfLayer.ForBottomReinfLayerAtBottomSurface,
                                         typeTagObject: typeTagObject,
                                         viewModelProvider: viewModelProvider,
                                         selObject: selObject);
            // Returning before any append keeps cutSceneList unchanged, and Present then sees a
            // null plan and skips the axis arrows.
            if (XCutTopBars == null)
                return null;

            Scene2D XCutScene = new Scene2D();
            // The layer drawing is wrapped so the cut marks and small-scene cuts below are added
            // to the wrapper and not to the returned layer scene.
            var item0 = XCutScene.Add(XCutTopBars, 1f, 0.0f, new Point(), "", null);

            // cut lines
            double dimTextSize = GetDimTextSize(setupPresent, drawDimLines);

            // Cut view along π/2. This call passes false as the last flag, whereas LowerReinfScene
            // passes true.
            Scene2D verCutBars = AddCutView(reinfSection,
                                            Math.PI / 2,
                                            0d,
                                            setupPresent,
                                            drawDimLines,
                                            typeTagObject,
                                            selObject,
                                            viewModelProvider,
                                            false);

            // cut header 
            if (verCutBars != null)
            {
                var cutRangeText = new Scene2D();
                // The id comes from the angle list, so it matches the number AddCutLineInGround
                // draws at the π/2 mark.
                int cutId = GetCutId(cutCounter, Math.PI / 2);
                var text = StringResourceProvider.GetString(34) + StringResourceProvider.GetString(112) + cutId + StringResourceProvider.GetString(368) + cutId + StringResourceProvider.GetString(489);
                var item = cutRangeText.Add(text: text,
                               textSize: dimTextSize * CutHeaderSize,
                               pos: new Point(0, 0),
                               orientation: Scene2D.TextAlign.BottomLeft);
                IList<Scene2D> SceneList1 = new List<Scene2D>();
                SceneList1.Add(verCutBars);
                SceneList1.Add(cutRangeText);
                var scene1 = new Scene2D();
                // Vertical stack of the cut view and its header, which becomes one cell in
                // Present's cut columns.
                var item1 = scene1.Add(SceneList1, 0, new Point(), -0.003d, Scene2D.BlockInsertStack.Orientation.Vertical);

                // Appended before AddCutsOnSmallScene runs, so this cut always takes the first
                // index that this method adds.
                cutSceneList.Add(scene1);
            }

            // Add cut lines for UpperReinfScenes
            foreach (var cutPos in cutCounter)
            {
                AddCutLineInGround(cutPos, XCutScene, GetCutId(cutCounter, cutPos), setupPresent, drawDimLines);
            }

            // cuts on the small scene, for UpperReinfScenes
            AddCutsOnSmallScene(reinfSection,
                                setupPresent,
                                viewModelProvider,
                                SlabReinfLayer.ForBottomReinfLayerAtBottomSurface,
                                XCutScene,
                                cutSceneList,
                                cutCounter,
                                addedAngles,
                                drawDimLines,
                                typeTagObject,
                                selObject);

            // cut header
            var cutHeaderScene = new Scene2D();
            var item3 = cutHeaderScene.Add(text: StringResourceProvider.GetString(37),
                           textSize: dimTextSize * CutHeaderSize,
                           pos: new Point(0, 0),
                           orientation: Scene2D.TextAlign.BottomLeft);

            IList<Scene2D> SceneList0 = new List<Scene2D>();
            SceneList0.Add(XCutScene);
            SceneList0.Add(cutHeaderScene);
            var scene2 = new Scene2D();
            // The plan and its header form one block; Present puts it in row 1 of the plan column.
            var item4 = scene2.Add(SceneList0, 0, new Point(), -0.001d, Scene2D.BlockInsertStack.Orientation.Vertical);

            return scene2;
        }






        /// <summary>
        /// Builds the upper-surface plan stacked over its header. When dimension lines are on and
        /// the angle-0 cut exists, it places the rotated cut header and that cut view to the right,
        /// in the same returned scene, instead of adding them to cutSceneList. Otherwise that cut
        /// view is not used.
        /// </summary>
        private static Scene2D LowerReinfScene(IReinforcedSection reinfSection, SetupPresenter setupPresent, Func<object, object> viewModelProvider, IList<Scene2D> cutSceneList, IList<double> cutCounter, IList<double> addedAngles, bool drawDimLines, string typeTagObject, object selObject)
        {
            // offsetX is 0 for inserting the layer drawing, then reused below as the x position of
            // the rotated cut header.
            double offsetX = 0;

            // X cut for upper bars
            Scene2D XCutBottomBars = LayerReinfCut(reinfSection: reinfSection,
                                                layerType: SlabReinfLayer.ForBottomReinfLayerAtUpperSurface,
                                                typeTagObject: typeTagObject,
                                                viewModelProvider: viewModelProvider,
                                                selObject: selObject);

            if (XCutBottomBars == null)
                return null;
            Scene2D XCutScene = new Scene2D();
            var item0 = XCutScene.Add(XCutBottomBars, 1f, 0.0f, new Point(offsetX, 0), "", null);

            // The bounds are measured after inserting the layer drawing but before the cut marks
            // are added, so the marks are not counted in the 0.2 gap.
            var boundaries = XCutScene.GetBounds();
            offsetX = boundaries.Right + 0.2d;

            // cut lines
            double dimTextSize = GetDimTextSize(setupPresent, drawDimLines);
            // Cut view along angle 0, the perpendicular of the π/2 cut built by UpperReinfScenes.
            Scene2D verCutBars = AddCutView(reinfSection,
                                            0d,
                                            Math.PI / 2,
                                            setupPresent,
                                            drawDimLines,
                                            typeTagObject,
                                            selObject,
                                            viewModelProvider,
                                            true);

            // As in UpperReinfScenes, this plan gets a mark for every cut angle, numbered from the
            // same list.
            foreach (var cutPos in cutCounter)
            {
                AddCutLineInGround(cutPos, XCutScene, GetCutId(cutCounter, cutPos), setupPresent, drawDimLines);
            }

            // cut header
            var cutHeaderScene = new Scene2D();
            var item3 = cutHeaderScene.Add(text: StringResourceProvider.GetString(36),
                           textSize: dimTextSize * CutHeaderSize,
                           pos: new Point(0, 0),
                           orientation: Scene2D.TextAlign.BottomLeft);

            // cuts on the small scene
            AddCutsOnSmallScene(reinfSection,
                                setupPresent,
                                viewModelProvider,
                                SlabReinfLayer.ForBottomReinfLayerAtUpperSurface,
                                XCutScene,
                                cutSceneList,
                                cutCounter,
                                addedAngles,
                                drawDimLines,
                                typeTagObject,
                                selObject);

            IList<Scene2D> SceneList0 = new List<Scene2D>();
            SceneList0.Add(XCutScene);
            SceneList0.Add(cutHeaderScene);
            var scene1 = new Scene2D();
            var item2 = scene1.Add(SceneList0, 0, new Point(), -0.001d, Scene2D.BlockInsertStack.Orientation.Vertical);

            // Without dimension lines, the method returns the plain plan and header, and the
            // angle-0 cut view is dropped.
            if (verCutBars != null && drawDimLines)
            {
                var horCutBars = new Scene2D();
                int counter = GetCutId(cutCounter, 0d);
                var text = StringResourceProvider.GetString(34) + StringResourceProvider.GetString(112) + counter + StringResourceProvider.GetString(368) + counter + StringResourceProvider.GetString(489);

                // Positional overload so the text can be rotated 90° and placed at offsetX.
                var item0b = horCutBars.Add(text,
                    dimTextSize * CutHeaderSize,
                    new Point(offsetX, 0),
                    90d,
                    Scene2D.TextAlign.TopLeft,
                    null,
                    null);

                IList<Scene2D> SceneList1 = new List<Scene2D>();
                SceneList1.Add(scene1);
                SceneList1.Add(horCutBars);
                SceneList1.Add(verCutBars);

                var scene2 = new Scene2D();
                // Horizontal order: the plan block, then the rotated header, then the cut view.
                var item0a = scene2.Add(SceneList1, 0, new Point(), -0.003d, Scene2D.BlockInsertStack.Orientation.Horizontal);

                return scene2;
            }

            return scene1;
        }

        /// <summary>
        /// Fills the unit-square slab outline with the concrete pattern. The pen width is the setup
        /// outline value divided by 1000 and clamped at 0, so 0.5 gives 0.0005. When tagging, the
        /// tag is the working plane's first reference source if a working space exists, otherwise
        /// the section itself if a working line exists, mapped through viewModelProvider when one
        /// is given. The reference source list must not be empty.
        /// </summary>
        private static Scene2D GetSceneGroundSlab(IReinforcedSection reinfSection, bool tagObject, Func<object, object> viewModelProvider)
        {
            var scene = new Scene2D();

            double pline = SetupPresenter.Default.ConcreteOutLine / 1000d;
            pline = Math.Max(pline, 0d);
            var pen = new Scene2D.Pen(new System.Windows.Media.Color() { A = 255, R = 0, G = 0, B = 0 }, pline);
            var brush = SetupPresenter.Default.ConcreteMatFillPattern.ConvertToModel();

            object tag = null;
            if (tagObject)
            {
                if (reinfSection.WorkingSpace != null)
                {
                    if (viewModelProvider != null)
                    {
                        tag = viewModelProvider.Invoke(reinfSection.WorkingSpace.Plane.ReferencesSource[0]);
                    }
                    else
                    {
                        tag = reinfSection.WorkingSpace.Plane.ReferencesSource[0];
                    }
                }
                else if (reinfSection.WorkingLine != null)
                {
                    if (viewModelProvider != null)
                    {
                        tag = viewModelProvider.Invoke(reinfSection);
                    }
                    else
                    {
                        tag = reinfSection;
                    }
                }
            }
            var path = GetSlabPatch();
            var item = scene.Add(path, pen, brush, tag);

            return scene;
        }

        /// <summary>
        /// Returns null when there is no looped-bar group or it has no layers. Otherwise it returns
        /// one subscene per layer that is an IShearLoopedBars2D, skipping layers that draw nothing.
        /// </summary>
        private static Scene2D LoopedBarsSceneGround(IReinforcedSection reinfSection, object selObj, bool tagObject)
        {
            if (reinfSection == null || reinfSection.GetSlabLoopedBarsGroup() == null || reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars == null || reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Count < 1)
            {
                return null;
            }

            var scene = new Scene2D();
            // Layers of any other type are left out of the plan drawing.
            var loopedBars = reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Where(l => l is IShearLoopedBars2D);

            foreach (var layer in loopedBars)
            {
                Color colLay;
                // A layer is drawn red only when selObj is an IShearLoopedBars2D that Equals it;
                // every other layer is drawn black.
                if (selObj == null || !(selObj is IShearLoopedBars2D) || !selObj.Equals(layer))
                {
                    colLay = Colors.Black;
                }
                else
                {
                    colLay = Colors.Red;
                }

                var lay = LoopedBarsLayerSceneGround(layer as IShearLoopedBars2D, colLay, tagObject);
                if (lay != null)
                {
                    var item = scene.Add(lay, 1d, 0d, new Point(), "", null);
                }
            }

            return scene;
        }

        /// <summary>
        /// Draws a grid of short strokes, one per bar position, rotated about a centred origin and
        /// kept only where the rotated point lies inside the inset unit square. Returns null for a
        /// null layer, or when either spacing is at or below 0 within 0.001, which also keeps
        /// 1/spacing below finite.
        /// </summary>
        private static Scene2D LoopedBarsLayerSceneGround(IShearLoopedBars2D layer, Color color, bool tagObject)
        {
            if (layer == null || ((layer.XDistance.IsLesserOrEqual(0, 0.001))
                                || (layer.YDistance.IsLesserOrEqual(0, 0.001))))
                return null;

            var scene = new Scene2D();

            // Rounds 1/spacing down and steps back one spacing, which spans (n-1) bars inside the
            // unit width. For spacing 0.3: (int)3.33 = 3, so (3-1)·0.3 = 0.6. For spacing 0.25:
            // 3·0.25 = 0.75.
            double coordXMin = ((int)(1 / layer.XDistance) - 1) * layer.XDistance;
            // If the span still reaches 1 within the 0.001 tolerance, one more spacing is removed
            // so the span stays under the slab width.
            coordXMin = coordXMin.IsGreaterOrEqual(1, 0.001) ? coordXMin - layer.XDistance : coordXMin;

            double coordYMin = ((int)(1 / layer.YDistance) - 1) * layer.YDistance;
            coordYMin = coordYMin.IsGreaterOrEqual(1, 0.001) ? coordYMin - layer.YDistance : coordYMin;

            // √2 is the unit square's diagonal, so ±cols and ±rows steps from the origin cover the
            // square at any rotation. For spacing 0.3: (int)4.71 + 1 = 5, so tCol runs from -5 to
            // 5.
            int cols = (int)(Math.Sqrt(2d) / layer.XDistance) + 1;
            int rows = (int)(Math.Sqrt(2d) / layer.YDistance) + 1;

            Point origin = new Point();
            // Centres the span in the square. For spacing 0.3 the origin x is (1 - 0.6) / 2 = 0.2.
            origin.Offset((1 - coordXMin) / 2, (1 - coordYMin) / 2);

            double rotationAngle = Common.MathCalc.Geometry.ModularEquiv(layer.RotationAngle);
            Matrix m = new Matrix();
            // Matrix.RotateAt takes degrees, hence the conversion of the normalised radian angle.
            m.RotateAt(rotationAngle * 180 / Math.PI, origin.X, origin.Y);

            var crossSectPen = new Scene2D.Pen(color, layer.BarDiameter);
            // Each stroke runs from (-delta, -delta) to (+delta, +delta) about its grid point, a
            // 45° tick before rotation. For example, d = 0.01 and a lap factor of 2 give delta =
            // 0.01.
            double delta = layer.BarDiameter * layer.PLapFactor / 2d;
            for (int tRow = -rows; tRow <= rows; tRow++)
            {
                for (int tCol = -cols; tCol <= cols; tCol++)
                {
                    // Only the rotated grid point is tested; the stroke ends may reach slightly
                    // past the 0.005 inset.
                    if (LoopedPointInSlab(m.Transform(new Point(origin.X + tCol * layer.XDistance, origin.Y + tRow * layer.YDistance))))
                    {
                        Point beg = m.Transform(new Point(origin.X + tCol * layer.XDistance - delta, origin.Y + tRow * layer.YDistance - delta));
                        Point end = m.Transform(new Point(origin.X + tCol * layer.XDistance + delta, origin.Y + tRow * layer.YDistance + delta));
                        // The layer becomes the stroke's tag only when tagging is on; otherwise
                        // the tag is null.
                        scene.Add(beg, end, crossSectPen, tagObject ? layer : null);
                    }
                }
            }

            return scene;
        }

        /// <summary>
        /// True when both coordinates lie in [0.005, 0.995] with a 1e-5 tolerance, so points within
        /// the 0.005 margin of any slab edge are rejected. For example, (0.003, 0.5) returns false.
        /// </summary>
        private static bool LoopedPointInSlab(Point point)
        {
            double cycleOffset = 0.005d;
            if (point.X.IsGreaterOrEqual(0 + cycleOffset, 1e-05))
            {
                if (point.X.IsLesserOrEqual(1 - cycleOffset, 1e-05))
                {
                    if (point.Y.IsGreaterOrEqual(0 + cycleOffset, 1e-05))
                    {
                        if (point.Y.IsLesserOrEqual(1 - cycleOffset, 1e-05))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }




        /// <summary>
        /// Draws the cut section as a filled rectangle of width 1 and height SectionHeight into
        /// sceneCut, using the same pen, brush and tag rules as GetSceneGroundSlab.
        /// </summary>
        private static void DrawCssSect(IReinforcedSection reinfSection, bool tagObject, Func<object, object> viewModelProvider, Scene2D sceneCut)
        {
            double cssHeight = reinfSection.SectionHeight;

            double pline = SetupPresenter.Default.ConcreteOutLine / 1000d;
            pline = Math.Max(pline, 0d);
            var pen = new Scene2D.Pen(new System.Windows.Media.Color() { A = 255, R = 0, G = 0, B = 0 }, pline);
            var brush = SetupPresenter.Default.ConcreteMatFillPattern.ConvertToModel();

            var path = Path2D.CreateRectanglePath2D(new Rect2D(new Point(), new Point(1, cssHeight)), true);

            object tag = null;
            if (tagObject)
            {
                if (reinfSection.WorkingSpace != null)
                {
                    if (viewModelProvider != null)
                    {
                        tag = viewModelProvider.Invoke(reinfSection.WorkingSpace.Plane.ReferencesSource[0]);
                    }
                    else
                    {
                        tag = reinfSection.WorkingSpace.Plane.ReferencesSource[0];
                    }
                }
                else if (reinfSection.WorkingLine != null)
                {
                    if (viewModelProvider != null)
                    {
                        tag = viewModelProvider.Invoke(reinfSection);
                    }
                    else
                    {
                        tag = reinfSection;
                    }
                }
            }

            var item = sceneCut.Add(path, pen, brush, tag);
        }

        /// <summary>
        /// Places two points at distance 1 + cutDist along the cut direction, the second offset by
        /// the section height along the left-hand normal, then draws a section dimension between
        /// them. With cutDist 0.05 and height 0.2, rotation 0 gives (1.05, 0) and (1.05, 0.2), and
        /// rotation π/2 gives (0, 1.05) and (-0.2, 1.05).
        /// </summary>
        private static void DrawCssSectDimLines(IReinforcedSection reinfSection, double cutRotation, SetupPresenter setupPresent, Scene2D scene, bool drawDimLines)
        {
            double cssHeight = reinfSection.SectionHeight;
            var points = new Point[2];
            var dimSetup = setupPresent.SectionDimensionSetup.ConvertToModel();

            // Abs drops the sign that GetDimTextSize applies when FixedTextSize is set, so the
            // dimension setup always gets a positive size.
            dimSetup.TextSize = Math.Abs(GetDimTextSize(setupPresent, drawDimLines));
            var cutDist = 0.5d * (double)CutDist.To<DistanceUnits>();
            double x = (1d + cutDist) * Math.Cos(cutRotation);
            double y = (1d + cutDist) * Math.Sin(cutRotation);
            points.SetValue(new Point(x, y), 0);
            x = (1d + cutDist) * Math.Cos(cutRotation) - cssHeight * Math.Sin(cutRotation);
            y = (1d + cutDist) * Math.Sin(cutRotation) + cssHeight * Math.Cos(cutRotation);
            points.SetValue(new Point(x, y), 1);

            GALVENO.UI.Presentation2D.CrossSection.Concrete.ReinforcedConcrete.SectionDimensionPresenter.Present(dimSetup: dimSetup,
                                                                                                    scene: scene,
                                                                                                    cssPoints: points,
                                                                                                    isOnFs: false);
        }

        /// <summary>
        /// Stacks the non-null inputs in the given orientation, so one null input yields a wrapper
        /// around the other. Returns null only when both are null.
        /// </summary>
        private static Scene2D JointSceneHor(Scene2D a, Scene2D b, Scene2D.BlockInsertStack.Orientation orientation)
        {
            var listScene = new List<Scene2D>();
            if (a != null)
            {
                listScene.Add(a);
            }

            if (b != null)
            {
                listScene.Add(b);
            }

            if (listScene.Count < 1)
            {
                return null;
            }

            var scene = new Scene2D();
            var item = scene.Add(listScene, 0, new Point(), -0.001d, orientation);
            return scene;
        }

        /// <summary>
        /// Returns null unless the section has at least one IShearLoopedBars2D layer. Otherwise it
        /// asks the section for its shear cut perpendicular to layerAngle and draws each layer of
        /// that cut. Each drawing is tagged with the layer of the same Id from the original
        /// section. Returns null when the cut section is null.
        /// </summary>
        private static Scene2D DrawLoopedBarsInCut(IReinforcedSection reinfSection, double layerAngle, SetupPresenter setupPresent, bool tagObject, object selObject)
        {
            if (reinfSection.GetSlabLoopedBarsGroup() == null || reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars == null || reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.Count(lp => lp is IShearLoopedBars2D) < 1)
            {
                return null;
            }

            // The cut axis is turned a quarter turn from the layer angle and normalised by
            // ModularEquiv.
            var parallelAxisRotation = Common.MathCalc.Geometry.ModularEquiv(layerAngle + Math.PI / 2);
            var outSect = reinfSection.GetWlRcRectSecShearCut(parallelAxisRotation, true, false);
            if (outSect != null)
            {
                var scene = new Scene2D();

                // The selection is replaced by the cut section's layer with the same Id, or null
                // if none matches, so the colour test below compares ids from the cut.
                if ((selObject != null) && (selObject is IShearLoopedBars2D))
                {
                    selObject = outSect.GetSlabLoopedBarsGroup().ShearLoopedBars.FirstOrDefault(l => l.Id == (selObject as IShearLoopedBars2D).Id);
                }

                foreach (var layer in outSect.GetSlabLoopedBarsGroup().ShearLoopedBars)
                {
                    Color outSectColor;
                    if ((selObject != null) && (selObject is IShearLoopedBars2D) && (selObject as IShearLoopedBars2D).Id == layer.Id)
                    {
                        outSectColor = Colors.Red;
                    }
                    else
                    {
                        outSectColor = Colors.Black;
                    }

                    // The matching layer from the original section is passed to the drawing and
                    // used as the tag, so a tag refers to the model layer and not the cut copy.
                    var crossSectLayerOutlineInCut = reinfSection.GetSlabLoopedBarsGroup().ShearLoopedBars.FirstOrDefault(lp => lp.Id == layer.Id);
                    var sectDrw = LoopedBarsLayerSceneCut(layer, outSectColor, tagObject, crossSectLayerOutlineInCut);
                    if (sectDrw != null)
                    {
                        var item = scene.Add(sectDrw, 1f, 0.0f, new Point(), string.Empty, tagObject ? crossSectLayerOutlineInCut : null);
                    }
                }

                return scene;
            }

            return null;
        }

        /// <summary>
        /// Copies each dictionary list into a jagged array in enumeration order. Null or empty
        /// lists leave a null row but still advance the index. The first point of the first
        /// non-null row is passed to CommonPresenter as the reference point. Returns null when the
        /// dictionary is null or empty, or when every row is null.
        /// </summary>
        private static Scene2D DrawDimLines(IDictionary<int, IList<Point>> points, SetupPresenter setupPresent, double angle, bool drawDimLines)
        {
            if (points == null || points.Count < 1)
            {
                return null;
            }

            var scene = new Scene2D();

            var contourPoints = new Point[points.Count][];
            int i = 0;
            foreach (var pl in points)
            {
                if (pl.Value != null && pl.Value.Count > 0)
                {
                    contourPoints[i] = new Point[pl.Value.Count];
                    int j = 0;
                    foreach (var p in pl.Value)
                    {
                        contourPoints[i][j] = p;
                        j++;
                    }
                }
                i++;
            }

            var firstContour = contourPoints.FirstOrDefault(c => c != null);
            if (firstContour == null)
            {
                return null;
            }

            var dimSetup = setupPresent.SectionDimensionSetup.ConvertToModel();
            dimSetup.TextSize = Math.Abs(GetDimTextSize(setupPresent, drawDimLines));
            CommonPresenter.Present(contourPoints,
                                    firstContour[0],
                                    angle,
                                    scene,
                                    dimSetup,
                                    null,
                                    0d);
            return scene;
        }

        /// <summary>
        /// One circled number per key above 0, stacked vertically. The selected id is red, and keys
        /// 0 or below are skipped, which also keeps NumberInCircle from returning null here.
        /// Returns null for a null or empty dictionary.
        /// </summary>
        private static Scene2D GetIdLayersScene(IDictionary<int, IList<Point>> points, int selId, SetupPresenter setupPresent, bool drawDimLines)
        {
            if (points == null || points.Count < 1)
            {
                return null;
            }

            var scene = new List<Scene2D>();
            foreach (var s in points.Where(l => l.Key > 0))
            {
                scene.Add(NumberInCircle(s.Key,
                                         s.Key == selId ? Colors.Red : System.Windows.Media.Colors.Black,
                                         setupPresent,
                                         drawDimLines));
            }

            var finalScene = new Scene2D();

            var item = finalScene.Add(scene, 0, new Point(), -0.001d, Scene2D.BlockInsertStack.Orientation.Vertical);

            return finalScene;
        }

        /// <summary>
        /// Returns 0.05 when dimension lines are off; otherwise CutHeaderSize converted to distance
        /// units, negated when FixedTextSize is set. Callers that need a plain size take Math.Abs,
        /// and cut headers multiply this value by CutHeaderSize again.
        /// </summary>
        private static double GetDimTextSize(SetupPresenter setupPresent, bool drawDimLines)
        {
            if (!drawDimLines)
                return .05d;
            if (!setupPresent.SectionDimensionSetup.FixedTextSize)
            {
                return (double)CutHeaderSize.To<DistanceUnits>();
            }
            else
            {
                return -(double)CutHeaderSize.To<DistanceUnits>();
            }
        }

        /// <summary>
        /// Returns null for ids below 1. Otherwise it draws a circle sized 0.6 times the text size
        /// at the origin, with the id centred on it; both items carry the same tag.
        /// </summary>
        private static Scene2D NumberInCircle(int id, System.Windows.Media.Color color, SetupPresenter setupPresent, bool drawDimLines, object tag = null)
        {
            var textSize = GetDimTextSize(setupPresent, drawDimLines);
            if (id < 1)
            {
                return null;
            }

            var scene = new Scene2D();
            var item1 = scene.Add(new Point(), textSize * 0.6, new Scene2D.Pen(color, 0), tag: tag);

            var item2 = scene.Add(id.ToString(), textSize, new Point(), 0, Scene2D.TextAlign.MiddleCenter, new Scene2D.Font("", color, Scene2D.FontStyle.Normal, null), tag: tag);

            return scene;
        }

        /// <summary>
        /// Puts the circled number and the label text side by side. The label must not be null
        /// because Equals is called on it, and an empty label gives an empty text scene. textSize
        /// is overwritten from GetDimTextSize before any use.
        /// </summary>
        private static Scene2D LabelLayerScene(int id, string label, double textSize, System.Windows.Media.Color color, SetupPresenter setupPresent, bool drawDimLines, object tag = null)
        {
            var numLay = NumberInCircle(id: id, color: color, setupPresent: setupPresent, drawDimLines: drawDimLines, tag: tag);
            textSize = GetDimTextSize(setupPresent, drawDimLines);

            var txtLegend = new Scene2D();
            if (!label.Equals(string.Empty))
            {
                var item = txtLegend.Add(label, textSize, new Point(), 0d, Scene2D.TextAlign.MiddleLeft, new Scene2D.Font("", color, Scene2D.FontStyle.Normal, null), tag: tag);
            }

            var listScenes = new List<Scene2D>();
            listScenes.Add(numLay);
            listScenes.Add(txtLegend);

            var scene = new Scene2D();
            var item1 = scene.Add(listScenes, 0, new Point(), -0.001d, Scene2D.BlockInsertStack.Orientation.Horizontal);

            return scene;
        }

        /// <summary>
        /// The unit square from (0,0) to (1,1); the plan views and the clipping helpers below all
        /// work in these coordinates.
        /// </summary>
        private static Path2D GetSlabPatch()
        {
            return Path2D.CreateRectanglePath2D(new Rect2D(new Point(), new Point(1, 1)), true);
        }

        /// <summary>
        /// Clips the segment against the bottom, top, left and right edges of the unit square in
        /// that order, then returns true only if both endpoints lie within [0,1] on both axes
        /// (tolerance 1e-10). Because beg and end are passed by ref, later edges see the clipping
        /// done by earlier ones.
        /// </summary>
        private static bool LineIntersections(ref Point beg, ref Point end)
        {
            var itm0 = LineIntersections(ref beg, ref end, new Point(), new Point(1, 0));
            var itm1 = LineIntersections(ref beg, ref end, new Point(0, 1), new Point(1, 1));
            var itm2 = LineIntersections(ref beg, ref end, new Point(), new Point(0, 1));
            var itm3 = LineIntersections(ref beg, ref end, new Point(1, 0), new Point(1, 1));

            if (beg.X.IsLesser(0, 1E-10) || beg.X.IsGreater(1, 1E-10) ||
                end.X.IsLesser(0, 1E-10) || end.X.IsGreater(1, 1E-10))
                return false;

            if (beg.Y.IsLesser(0, 1E-10) || beg.Y.IsGreater(1, 1E-10) ||
                end.Y.IsLesser(0, 1E-10) || end.Y.IsGreater(1, 1E-10))
                return false;

            return true;
        }

        /// <summary>
        /// Intersects the segment's line with the edge line, computed once from each end of the
        /// edge. When both succeed and agree within 1e-9, the endpoint lying outside a vertical
        /// edge at x 0 or 1, or a horizontal edge at y 0 or 1, is moved onto the crossing point.
        /// beg is checked first, so only one endpoint moves per edge. For example, beg (-0.5, 0.5)
        /// against x = 0 becomes (0, 0.5).
        /// </summary>
        private static bool LineIntersections(ref Point beg, ref Point end, Point edge1, Point edge2)
        {
            Point collPoint1;
            var info1 = Geometry2DUtils.LineLineIntersection(edge1, (edge2 - edge1), beg, end - beg, out collPoint1, 1e-12);

            Point collPoint2;
            var info2 = Geometry2DUtils.LineLineIntersection(edge2, (edge1 - edge2), beg, end - beg, out collPoint2, 1e-12);

            if (LinesIntersection(info1))
            {
                if (LinesIntersection(info2))
                {
                    if (CompareIPoints(collPoint1, collPoint2, 1E-9))
                    {
                        if (edge1.X.IsEqual(edge2.X, 0.001))
                        {
                            if (edge1.X.IsEqual(0, 1e-10))
                            {
                                if (beg.X.IsLesser(0, 1e-10))
                                {
                                    beg = collPoint1;
                                }
                                else if (end.X.IsLesser(0, 1e-10))
                                {
                                    end = collPoint1;
                                }
                            }
                            else if (edge1.X.IsEqual(1, 1e-10))
                            {
                                if (beg.X.IsGreater(1, 1e-10))
                                {
                                    beg = collPoint1;
                                }
                                else if (end.X.IsGreater(1, 1e-10))
                                {
                                    end = collPoint1;
                                }
                            }
                        }
                        else if (edge1.Y.IsEqual(edge2.Y, 0.001))
                        {
                            if (edge1.Y.IsEqual(0, 1e-10))
                            {
                                if (beg.Y.IsLesser(0, 1e-10))
                                {
                                    beg = collPoint1;
                                }
                                else if (end.Y.IsLesser(0, 1e-10))
                                {
                                    end = collPoint1;
                                }
                            }
                            else if (edge1.Y.IsEqual(1, 1e-10))
                            {
                                if (beg.Y.IsGreater(1, 1e-10))
                                {
                                    beg = collPoint1;
                                }
                                else if (end.Y.IsGreater(1, 1e-10))
                                {
                                    end = collPoint1;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Treats the Longer, Parallel and Shorter intersection results as a hit; every other
        /// result counts as no intersection.
        /// </summary>
        private static bool LinesIntersection(IntersectionInfo info) =>
            info == IntersectionInfo.LongerIntersection || info == IntersectionInfo.ParallelIntersection || info == IntersectionInfo.ShorterIntersection;

        /// <summary>
        /// Folds the angle into (-π/2, π/2] by whole steps of π (tolerance 1e-4), then truncates
        /// toward zero to 4 decimals. For example, 2.0 becomes 2.0 - π = -1.14159 and is truncated
        /// to -1.1415.
        /// </summary>
        private static double ConvertAngle(double angle)
        {
            while (angle.IsGreater(Math.PI / 2, 0.0001))
            {
                angle -= Math.PI;
            }

            while (angle.IsLesserOrEqual(-Math.PI / 2, 0.0001))
            {
                angle += Math.PI;
            }

            angle = (int)(angle * 10000);
            angle = angle / 10000;
            return angle;
        }

        /// <summary>
        /// Draws one cut as two dashed marks at y = ±0.5 about the plan centre. The upper mark
        /// carries the id plus a resource suffix and the lower mark only the id, both as 90° text.
        /// The pair is then rotated by the folded angle and inserted at (0.5, 0.5).
        /// </summary>
        private static void AddCutLineInGround(double layerAngle, Scene2D scene, int cutCounter, SetupPresenter setupPresent, bool drawDimLines)
        {
            var height = 0.015d;
            var arrowPen = new Scene2D.Pen(new System.Windows.Media.Color() { A = 255, R = 0, G = 0, B = 0 }, height);
            arrowPen.SetDash(0.15d, 0.5d);

            // Shifts the angle by π until it lies in (-π, 0], so opposite directions draw the same
            // mark. For example, π/2 becomes -π/2.
            while (layerAngle.IsGreater(0, 0.0000000001) || layerAngle.IsLesserOrEqual(-Math.PI, 0.0000000001))
            {
                layerAngle = layerAngle > 0 ? layerAngle - Math.PI : layerAngle + Math.PI;
            }

            if (layerAngle.IsEqual(Math.PI / 2, 0.0000000001))
            {
                layerAngle = -Math.PI / 2;
            }

            //calculate cut section signals
            double cutLineLength = CutLineLength;
            double dimTextSize = GetDimTextSize(setupPresent, drawDimLines);
            var cutSignalScene = new Scene2D();
            cutSignalScene.Add(new Point(0, cutLineLength), new Point(0, -cutLineLength), arrowPen);
            var item1 = cutSignalScene.Add(cutCounter + StringResourceProvider.GetString(489), dimTextSize * CutHeaderSize, new Point(0, cutLineLength), 90d, Scene2D.TextAlign.TopCenter, null, null);
            var cutScene = new Scene2D();
            cutScene.Add(new Point(0, cutLineLength), new Point(0, -cutLineLength), arrowPen);
            var item2 = cutScene.Add(cutCounter.ToString(), dimTextSize * CutHeaderSize, new Point(0, -cutLineLength), 90d, Scene2D.TextAlign.TopCenter, null, null);

            var sectionScene = new Scene2D();
            var item3 = sectionScene.Add(cutSignalScene, 1d, 0d, new Point(0, 0.5), "", null);
            var item4 = sectionScene.Add(cutScene, 1d, 0d, new Point(0, -0.5), "", null);
            var directionScene = new Scene2D();
            // The scene rotation takes degrees, so the radian angle is converted here.
            var item5 = directionScene.Add(sectionScene, 1d, layerAngle / Math.PI * 180, new Point(), "", null);
            var item6 = scene.Add(directionScene, 1d, 0d, new Point(0.5, 0.5), "", null);
        }

        /// <summary>
        /// Returns the 1-based position of the first list entry equal to the normalised angle
        /// within 1e-4. Returns 1 for a null or empty list and when nothing matches, so an
        /// unmatched angle shares the number of the first cut. With the list [0, π/2], the angle
        /// π/2 gives 2.
        /// </summary>
        private static int GetCutId(IList<double> cutCounter, double angle)
        {
            if (cutCounter == null || cutCounter.Count < 1)
            {
                return 1;
            }

            angle = Common.MathCalc.Geometry.ModularEquiv(angle);
            foreach (var a in cutCounter)
            {
                if (a.IsEqual(angle, 0.0001))
                {
                    return cutCounter.IndexOf(a) + 1;
                }
            }

            return 1;
        }

        /// <summary>
        /// True when any stored angle equals the normalised angle within 1e-5. Stored entries are
        /// compared as they are, without normalising. Returns false for a null or empty list.
        /// </summary>
        private static bool AngleAdded(double angle, IList<double> addedAngles)
        {
            angle = Common.MathCalc.Geometry.ModularEquiv(angle);
            if (addedAngles != null)
            {
                if (addedAngles.Count > 0)
                {
                    return addedAngles.Count(a => a.IsEqual(Common.MathCalc.Geometry.ModularEquiv(angle), 0.00001)) > 0;
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns layers by rotation: at or below 0 goes to the upper-surface view, above 0 to the
        /// bottom-surface view (tolerance 1e-10), and the other-surface type accepts every layer.
        /// For example, rotation 0 goes only to the upper-surface view. Any other layer type
        /// returns false.
        /// </summary>
        private static bool DrawLayerInSurface(IReinfBarsGroupBase layer, SlabReinfLayer layerType)
        {
            if (layerType == SlabReinfLayer.ForBottomReinfLayerAtUpperSurface)
            {
                if (layer.RotationAngle.IsLesserOrEqual(0d, 1e-10))
                {
                    return true;
                }
            }

            if (layerType == SlabReinfLayer.ForBottomReinfLayerAtBottomSurface)
            {
                if (layer.RotationAngle.IsGreater(0d, 1e-10))
                {
                    return true;
                }
            }

            if (layerType == SlabReinfLayer.ForTopReinfLayerAtOtherSurface)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the Y of the first bar's left extreme, or 0 for a null layer or a layer with no
        /// bars.
        /// </summary>
        private static double GetLayerPosition(IReinfBarsGroupBase layer)
        {
            if (layer != null)
            {
                if (layer.Bars.Count > 0)
                {
                    var layerV2D = layer.Bars[0].LeftExtreme;
                    return layerV2D.Y;
                }
            }

            return 0;
        }

        /// <summary>
        /// Two dashed arrows run from 0.05 behind the origin to 0.2 along x and along y, with heads
        /// sized 0.2/3, each labelled at its tip with a resource string at the dimension text size.
        /// </summary>
        private static Scene2D GetAxisScene(SetupPresenter setupPresent, bool drawDimLines)
        {
            var scene = new Scene2D();
            double arrowHeigth = 0.2;
            var arrowPen = new Scene2D.Pen();
            arrowPen.SetDash(0.03d, 0.5d);
            var textSize = GetDimTextSize(setupPresent, drawDimLines);

            var item1 = scene.Add(new Point(-0.05, 0), new Point(arrowHeigth, 0), null, Scene2D.CommonShape.Arrow, arrowHeigth / 3, arrowPen, null);
            var item2 = scene.Add(StringResourceProvider.GetString(38), textSize, new Point(arrowHeigth, 0), 0, Scene2D.TextAlign.BottomLeft, null, null);
            var item3 = scene.Add(new Point(0, -0.05), new Point(0, arrowHeigth), null, Scene2D.CommonShape.Arrow, arrowHeigth / 3, arrowPen, null);
            var item4 = scene.Add(StringResourceProvider.GetString(35), textSize, new Point(0, arrowHeigth), 0, Scene2D.TextAlign.BottomRight, null, null);

            return scene;
        }
    }
}
