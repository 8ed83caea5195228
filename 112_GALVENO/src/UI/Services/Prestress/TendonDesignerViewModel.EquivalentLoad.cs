/*
 * Builds the equivalent-load view for one load case: a separate diagram for each selected force
 * component, each with its own header scene, placed in a grid together with the uncoiled XY and XZ
 * views of the design member. PresentEquivalentLoad collects header/drawing pairs both in a list
 * and in a dictionary keyed by component name (for example "FxHeader" and "Fx"). It then asks
 * DrawDimLine whether dimension lines fit the available height and passes everything to
 * ArrangeScenesForEquivalentLoad. That method either places the XY-plane and XZ-plane diagrams in
 * two rows beside the beam views or, when AllForcesInLine says so, lays out every dictionary pair
 * as a header/scene column. PresentUncoiledViewForEquivalentLoad checks the design member first
 * and then draws only the beam views.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.ResultsEC2;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Prestress.BendingResistance;
using GALVENO.Prestress.ControlForces;
using GALVENO.Prestress.ShearResistance;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.Warnings;
using CI.SceneDrw2D;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common;
using GALVENO.UI.Common.ListWarningMembers;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.WpfTools.Extensions;
using SyneLin.StructModel;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using XmlMappingManager;

namespace GALVENO.UI.Services.Prestress
{
    using StructModel = GALVENO.StructModel;
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region PresentEquivalentLoad

        /// <summary>
        /// Draws the equivalent-load diagrams of lc into scene. A diagram is drawn only for the
        /// force types flagged in EqvLoadForceType. Skipped types still get null entries under
        /// their names, so later lookups by name always find a key and check the value instead.
        /// </summary>
        private static void PresentEquivalentLoad(Scene2D scene, TendonDesignerProject project, IDesignMember actualDesignMember, CssViewModel actualCss, StructModel.Structure.ITendon actualTendon, TendonsViewModel tendons, ILoadCase lc, LoadBalancingSettings loadBalancingSett, TendonDesignerPresentationSettings presentationSettings, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage, double actualSceneHeight)
        {
            #region PresentMaxMinLoad

            // The summed length of all 1D members sets the automatic text height and the 10%
            // extent used for the diagram reference points below.
            double memberLength = 0.0;
            foreach (StructModel.Structure.IMember1D member1D in actualDesignMember.Members)
            {
                memberLength += member1D.Geometry.GetLength();
            }

            // The extremes are searched over this single load case only, so each diagram is scaled
            // to lc alone.
            ExtremeLoad extr = FindMinMaxLoad(new ILoadCase[] { lc });

            var textHeight = GetAutoTextHeight(new Rect(new Size(memberLength, 0)), presentationSettings.Load);

            Scene2D.Pen beamPenOutline = ((Scene2D.Pen)presentationSettings.Beam.PenOutline);
            Scene2D.Pen penCentreLine = ((Scene2D.Pen)presentationSettings.Beam.PenCentreLine);
            Scene2D.Pen penEdge = ((Scene2D.Pen)presentationSettings.Beam.PenEdge);
            Scene2D.Brush beamBrush = new Scene2D.Brush(presentationSettings.Beam.Brush);

            // A positive InterpolationWeight feeds insF and a negative one feeds insM, so at most
            // one of them is non-zero. For example, weight 0.5 gives insF 0.5 and insM 0, while
            // weight -0.3 gives insF 0 and insM 0.3.
            var insF = presentationSettings.Load.InterpolationWeight > 0 ? presentationSettings.Load.InterpolationWeight : 0.0;
            var insM = presentationSettings.Load.InterpolationWeight < 0 ? -presentationSettings.Load.InterpolationWeight : 0.0;

            Color colorLoad = presentationSettings.Load.PenEquivalentLoad.Color;
            colorLoad.A = presentationSettings.Load.OpacityEquivalentLoad;

            // Each reference point pairs a load value with 10% of the member length, and the
            // minimum's length is further scaled by insF. For L = 20 and insF = 0.5, the minimum
            // pairs with 1.0 and the maximum with 2.0. LimitToNeglect is capped just below 1.
            var loadSettings = new LoadPresentationSettings
            {
                Pen = (Scene2D.Pen)presentationSettings.Load.PenEquivalentLoad,
                Brush = new Scene2D.Brush(colorLoad),
                Fill = true,
                TextHeight = textHeight,
                ArrowSize = 3,
                MinPtF = new Point(extr.MinF, memberLength * 0.1 * insF),
                MaxPtF = new Point(extr.MaxF, memberLength * 0.1),
                MinPtM = new Point(extr.MinM, memberLength * 0.1 * insF),
                MaxPtM = new Point(extr.MaxM, memberLength * 0.1),
                TextDepict = loadBalancingSett.TextDepiction,
                Scale = presentationSettings.Load.Scale,
                LimitToNeglect = Math.Min(0.99999, insM),
                CoordSystem = loadBalancingSett.CoordSystem
            };

            // Every ForceType value is visited, including All, which never draws but still
            // produces its own null entry pair.
            Array enums = Enum.GetValues(typeof(ForceType));

            List<Scene2D> scenes = new List<Scene2D>();
            Dictionary<string, Scene2D> scenesDict = new Dictionary<string, Scene2D>();
            // A null LoadsOnLine counts as no line loads. This flag only adds the second unit to
            // the headers.
            bool hasLoadOnCrossSections = lc.LoadsOnLine?.Any() ?? false;
            foreach (ForceType t in enums)
            {
                Scene2D sceneDrawing = null;
                Scene2D sceneHeader = null;
                string blockName = t.ToString();
                if (t != ForceType.All)
                {
                    // EqvLoadForceType is tested as a bit mask, so several components can be
                    // selected at once.
                    if ((t & loadBalancingSett.EqvLoadForceType) != 0)
                    {
                        CI.Geometry2D.Projection2D plane = GetPlane(t);
                        loadSettings.Type = t;
                        // loadSettings is shared across iterations and rewritten for each drawn
                        // type. The minimum value is reset to 0 and the maximum to this type's
                        // extreme, for both force and moment points, replacing the initial values
                        // set above.
                        loadSettings.MinPtF = new Point(0.0, memberLength * 0.1 * insF);
                        loadSettings.MaxPtF = new Point(extr.GetMax(t), memberLength * 0.1);
                        loadSettings.MinPtM = new Point(0.0, memberLength * 0.1 * insF);
                        loadSettings.MaxPtM = new Point(extr.GetMax(t), memberLength * 0.1);
                        bool showActions = true;
                        // In a scene no taller than 350 with ByCal placement, a component is drawn
                        // only if its extreme exceeds 0.001 in magnitude. For example, GetMax =
                        // 0.0005 leaves both scenes of that type null.
                        if (actualSceneHeight.IsLesserOrEqual(350) && presentationSettings.Load.Placement == LoadPlacement.ByCal)
                        {
                            showActions = Math.Abs(extr.GetMax(t)).IsGreater(0.001);
                        }
                        if (showActions)
                        {
                            sceneDrawing = new Scene2D();
                            // The beam is drawn in the component's projection plane first, and
                            // membersPresentationData from that drawing places the load case drawn
                            // next.
                            DrawMembers1D(actualDesignMember, project, sceneDrawing, new Matrix(), plane, PresenterSetup.Settings.ViewMember1D.Coiled,
                                beamPenOutline, penEdge, penCentreLine,
                                beamBrush, beamBrush, false, null, out var membersPresentationData, out _);
                            PresentLoadCase(sceneDrawing, lc, membersPresentationData, plane, loadSettings, null);
                            // A header is created only when the load drawing produced content.
                            // Otherwise sceneHeader stays null while sceneDrawing keeps the beam.
                            if (sceneDrawing != null && !sceneDrawing.IsEmpty)
                            {
                                DrawActualCssPosition(actualCss, sceneDrawing);
                                sceneHeader = new Scene2D();
                                StringBuilder sb = new StringBuilder(12);
                                sb.Append(blockName);
                                // Force components get the force unit in their header and all
                                // other components get the bending-moment unit. Each unit text
                                // comes from a converter called with the "signOnly" parameter.
                                if (t == ForceType.Fx || t == ForceType.Fy || t == ForceType.Fz)
                                {
                                    // The second unit appears only when the load case has line
                                    // loads, giving a header such as "Fz [unit, unit]".
                                    sb.AppendFormat(" [{0}", new ForceConverter().Convert(1.0, null, "signOnly", null));
                                    if (hasLoadOnCrossSections)
                                    {
                                        sb.AppendFormat(", {0}", new F_LConverter().Convert(1.0, null, "signOnly", null));
                                    }
                                    sb.Append("]");
                                }
                                else
                                {
                                    sb.AppendFormat(" [{0}", new BendMomentConverter().Convert(1.0, null, "signOnly", null));
                                    if (hasLoadOnCrossSections)
                                    {
                                        sb.AppendFormat(", {0}", new M_LConverter().Convert(1.0, null, "signOnly", null));
                                    }
                                    sb.Append("]");
                                }

                                // The header is HeaderSizeRatio times the load text height and is
                                // anchored at its bottom centre on the origin.
                                sceneHeader.AddText(sb.ToString(), HeaderSizeRatio * loadSettings.TextHeight, new Point(0, 0),
                                    0.0, CI.SceneDrw2D.Scene2D.TextAlign.Center_Bottom);
                            }
                        }
                    }
                }
                // Added unconditionally, header first, even when both scenes are null. This keeps
                // the list in pairs in enum order.
                AddScenesInBlock(sceneDrawing, sceneHeader, scenes);
                // Every ForceType name needs a unique key here, because the dictionary's Add
                // rejects a name that is already present.
                AddScenesInBlock(blockName, sceneDrawing, sceneHeader, scenesDict);
            }

            Scene2D sceneBeamXY = null;
            // Must run after the loop, because it looks up the component entries that the loop
            // stored in scenesDict.
            bool dimLine = DrawDimLine(scenesDict, presentationSettings, actualSceneHeight);
            var uncoiledViewSettings = new UncoiledViewSetting(true, true, dimLine, false, false);
            // Selecting result type All highlights every tendon in the uncoiled views.
            if (loadBalancingSett.ResultType == TendonResultType.All)
            {
                uncoiledViewSettings.HighlightAllTendons = true;
            }
            if (presentationSettings.UncoiledView.ViewXY)
            {
                sceneBeamXY = new Scene2D();
                int xyPageCount;
                // Draws the XY uncoiled view straight into sceneBeamXY. This scene is used by the
                // two-row layout, and the transform and page count it returns are not read here.
                UncoiledViewPlane(actualDesignMember, null, actualCss, actualTendon, project, sceneBeamXY, CI.Geometry2D.Projection2D.ProjXY, 0,
                                  presentationSettings.UncoiledView.ScaleFactorXY, uncoiledViewSettings, presentationSettings, tendons, stage,
                                  out var matXY, out xyPageCount, false);

                // Builds the same XY view again as separate beam and header scenes. They are
                // stored only when exactly two come back, and only the all-in-line layout reads
                // them from the dictionary.
                var blocks = UncoiledViewPlaneScenes(actualDesignMember, null, actualCss, actualTendon, project, CI.Geometry2D.Projection2D.ProjXY, 0,
                                                     presentationSettings.UncoiledView.ScaleFactorXY,
                                                     uncoiledViewSettings, presentationSettings, tendons, stage, out _, out _, false);
                if (blocks != null && blocks.Count == 2)
                {
                    scenesDict.Add("XYHeader", blocks[1]); // header
                    scenesDict.Add("XY", blocks[0]); // beams
                }
            }

            Scene2D sceneBeamXZ = null;
            if (presentationSettings.UncoiledView.ViewXZ)
            {
                sceneBeamXZ = new Scene2D();
                int xzPageCount;
                // Same as the XY case, using the XZ projection and the XZ scale factor.
                UncoiledViewPlane(actualDesignMember, null, actualCss, actualTendon, project, sceneBeamXZ, CI.Geometry2D.Projection2D.ProjXZ, 0,
                                  presentationSettings.UncoiledView.ScaleFactorXZ, uncoiledViewSettings, presentationSettings, tendons, stage,
                                  out var matXZ, out xzPageCount, false);

                var blocks = UncoiledViewPlaneScenes(actualDesignMember, null, actualCss, actualTendon, project, CI.Geometry2D.Projection2D.ProjXZ, 0,
                                                     presentationSettings.UncoiledView.ScaleFactorXZ,
                                                     uncoiledViewSettings, presentationSettings, tendons, stage, out _, out _, false);
                if (blocks != null && blocks.Count == 2)
                {
                    scenesDict.Add("XZHeader", blocks[1]); // header
                    scenesDict.Add("XZ", blocks[0]); // scene
                }
            }
            #endregion

            // Chooses the two-row or the column layout, and may remove entries from scenesDict.
            ArrangeScenesForEquivalentLoad(scene, scenes, scenesDict, sceneBeamXY, sceneBeamXZ, presentationSettings);
        }

        /// <summary>
        /// Check if dimention lines can be shown on scene depending on height of scene
        /// </summary>
        private static bool DrawDimLine(IDictionary<string, Scene2D> scenesDict, TendonDesignerPresentationSettings presentationSettings, double actualSceneHeight)
        {
            bool showDimLine = presentationSettings.UncoiledView.DimensionLines;

            // if Dim lines are not shown there is no point to count height of scene
            // no need to check CSS as it has its own header
            if (!showDimLine || actualSceneHeight.IsGreaterOrEqual(350))
            {
                return showDimLine;
            }

            // With dimension lines enabled and a scene lower than 350, the required height is a
            // base value plus 25 for each counted scene. Entries that hold null are not counted.
            int numOfScene = 0;
            double height = 0;

            // When both views are shown under ByViewPlane, components are counted by row pairs
            // (Fx/Mx, Fy/Fz, Mz/My) over a base of 150, and any height of 250 or more is enough.
            if (presentationSettings.Load.Placement == GALVENO.UI.Services.Prestress.Settings.LoadPlacement.ByViewPlane)
            {
                if (presentationSettings.UncoiledView.ViewXY && presentationSettings.UncoiledView.ViewXZ)
                {
                    if (actualSceneHeight.IsGreaterOrEqual(250))
                    {
                        return true;
                    }

                    // For example, with only Fx, Fz and My drawn, each of the three rows counts
                    // once, so the required height is 150 + 3 × 25 = 225.
                    numOfScene = GetSceneFromDict("Fx", scenesDict) != null || GetSceneFromDict("Mx", scenesDict) != null ? numOfScene + 1 : numOfScene;
                    numOfScene = GetSceneFromDict("Fy", scenesDict) != null || GetSceneFromDict("Fz", scenesDict) != null ? numOfScene + 1 : numOfScene;
                    numOfScene = GetSceneFromDict("Mz", scenesDict) != null || GetSceneFromDict("My", scenesDict) != null ? numOfScene + 1 : numOfScene;

                    height = 150;
                }
                else
                {
                    numOfScene = GetSceneFromDict("Fx", scenesDict) != null ? numOfScene + 1 : numOfScene;
                    numOfScene = GetSceneFromDict("Mx", scenesDict) != null ? numOfScene + 1 : numOfScene;

                    if (presentationSettings.UncoiledView.ViewXY)
                    {
                        height = 100;
                        numOfScene = GetSceneFromDict("Fy", scenesDict) != null ? numOfScene + 1 : numOfScene;
                        numOfScene = GetSceneFromDict("Mz", scenesDict) != null ? numOfScene + 1 : numOfScene;
                    }

                    if (presentationSettings.UncoiledView.ViewXZ)
                    {
                        // With both views shown the base rises from 100 to 175, while one view
                        // alone gives 100.
                        height = height.IsZero() ? 100 : 175;
                        numOfScene = GetSceneFromDict("Fz", scenesDict) != null ? numOfScene + 1 : numOfScene;
                        numOfScene = GetSceneFromDict("My", scenesDict) != null ? numOfScene + 1 : numOfScene;
                    }

                }
            }
            else
            {
                // For every other placement each drawn component counts on its own. With neither
                // view shown, the base stays 0 and only Fx and Mx are counted.
                numOfScene = GetSceneFromDict("Fx", scenesDict) != null ? numOfScene + 1 : numOfScene;
                numOfScene = GetSceneFromDict("Mx", scenesDict) != null ? numOfScene + 1 : numOfScene;

                if (presentationSettings.UncoiledView.ViewXY)
                {
                    height = 100;
                    numOfScene = GetSceneFromDict("Fy", scenesDict) != null ? numOfScene + 1 : numOfScene;
                    numOfScene = GetSceneFromDict("Mz", scenesDict) != null ? numOfScene + 1 : numOfScene;
                }

                if (presentationSettings.UncoiledView.ViewXZ)
                {
                    height = height.IsZero() ? 100 : 175;
                    numOfScene = GetSceneFromDict("Fz", scenesDict) != null ? numOfScene + 1 : numOfScene;
                    numOfScene = GetSceneFromDict("My", scenesDict) != null ? numOfScene + 1 : numOfScene;
                }
            }

            // For example, XY only with Fx and Fy drawn gives 100 + 2 × 25 = 150, so dimension
            // lines are kept only if the scene is at least 150 high.
            height = height + numOfScene * 25;

            return actualSceneHeight.IsGreaterOrEqual(height);
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null scene, so callers
        /// cannot tell the two apart.
        /// </summary>
        private static Scene2D GetSceneFromDict(string name, IDictionary<string, Scene2D> scenesDict)
        {
            Scene2D result = null;
            if (scenesDict.TryGetValue(name, out result))
                return result;
            return null;
        }

        /// <summary>
        /// Removes the hidden views' component entries from the caller's dictionary and lays out
        /// the remaining entries as header/scene pairs.
        /// </summary>
        private static void ArrangeScenesForStress(Scene2D scene, IList<Scene2D> scenes, IDictionary<string, Scene2D> scenesDict, Scene2D sceneBeamXY, Scene2D sceneBeamXZ,
            TendonDesignerPresentationSettings presentationSettings)
        {
            var forceXYScene = new List<Scene2D>();
            var forceXZScene = new List<Scene2D>();

            if (!presentationSettings.UncoiledView.ViewXZ)
            {
                scenesDict.Remove("Fz");
                scenesDict.Remove("FzHeader");
                scenesDict.Remove("My");
                scenesDict.Remove("MyHeader");
            }

            if (!presentationSettings.UncoiledView.ViewXY)
            {
                scenesDict.Remove("Fy");
                scenesDict.Remove("FyHeader");
                scenesDict.Remove("Mz");
                scenesDict.Remove("MzHeader");
            }

            // The loop walks the entries from last to first, putting the later entry of each pair
            // in row 1 and the earlier in row 0. For example, [FxHeader, Fx, FyHeader, Fy] gives
            // column 0 = FyHeader/Fy and column 1 = FxHeader/Fx. Columns from Count/2 onwards stay
            // null.
            Scene2D[,] blocks = new Scene2D[2, scenesDict.Count];
            int index = scenesDict.Count - 1;
            int j = 0;
            while (index >= 1)
            {
                blocks[1, j] = scenesDict.ElementAt(index--).Value;
                blocks[0, j] = scenesDict.ElementAt(index--).Value;
                j++;
            }

            scene.AddBlockInsertGrid(blocks, 0.0, new Point(0, 0), -0.001, null);
        }

        /// <summary>
        /// Uses the two-row layout, with beam views first and component diagrams after them, only
        /// when AllForcesInLine returns false. Otherwise the layout is built from the dictionary's
        /// pairs.
        /// </summary>
        private static void ArrangeScenesForEquivalentLoad(Scene2D scene, IList<Scene2D> scenes, IDictionary<string, Scene2D> scenesDict, Scene2D sceneBeamXY, Scene2D sceneBeamXZ,
            TendonDesignerPresentationSettings presentationSettings)
        {
            var forceXYScene = new List<Scene2D>();
            var forceXZScene = new List<Scene2D>();

            // not all forces in line
            if (!AllForcesInLine(scenes, scenesDict, forceXYScene, forceXZScene, presentationSettings))
            {
                // header
                var scene1 = GetSceneFromDict("Fx", scenesDict);
                var scene2 = GetSceneFromDict("FxHeader", scenesDict);
                // The insert puts the Fx pair in front of the Fy and Mz pairs that AllForcesInLine
                // already added, giving [FxHeader, Fx, FyHeader, Fy, MzHeader, Mz].
                InsertScenesInBlock(0, scene1, scene2, forceXYScene);

                scene1 = GetSceneFromDict("Mx", scenesDict);
                scene2 = GetSceneFromDict("MxHeader", scenesDict);
                // Mx heads the XZ row in the same way, in front of the Fz and My pairs.
                InsertScenesInBlock(0, scene1, scene2, forceXZScene);

                // After reversing, each scene comes before its header. The XY row becomes [Mz,
                // MzHeader, Fy, FyHeader, Fx, FxHeader].
                forceXYScene.Reverse();
                forceXZScene.Reverse();

                // This branch is reached only with both views shown, so each list holds six
                // entries and maxCount is 7. The extra column holds the beam views.
                var maxCount = Math.Max(forceXYScene.Count, forceXZScene.Count) + 1;
                var blocks = new Scene2D[2, maxCount];

                // Row 0 is the XY plane and row 1 the XZ plane, and each starts with its uncoiled
                // beam view.
                blocks[0, 0] = sceneBeamXY;
                blocks[1, 0] = sceneBeamXZ;

                for (int i = 1; i < maxCount; i++)
                {
                    blocks[0, i] = forceXYScene[i - 1];
                    blocks[1, i] = forceXZScene[i - 1];
                }

                scene.AddBlockInsertGrid(blocks, 0.0, new Point(0, 0), -0.001, null);
            }
            // all froces in line
            else
            {

                // Without the two-row split, each hidden view's components are removed so they get
                // no column. This mutates the caller's dictionary.
                if (!presentationSettings.UncoiledView.ViewXZ)
                {
                    scenesDict.Remove("Fz");
                    scenesDict.Remove("FzHeader");
                    scenesDict.Remove("My");
                    scenesDict.Remove("MyHeader");
                }

                if (!presentationSettings.UncoiledView.ViewXY)
                {
                    scenesDict.Remove("Fy");
                    scenesDict.Remove("FyHeader");
                    scenesDict.Remove("Mz");
                    scenesDict.Remove("MzHeader");
                }

                // Pairs are taken from the end, so the XZ and XY uncoiled views, which were added
                // last, form the first columns. They are followed by the component pairs in
                // reverse enum order, with row 0 for headers.
                Scene2D[,] blocks = new Scene2D[2, scenesDict.Count];
                int index = scenesDict.Count - 1;
                int j = 0;
                while (index >= 1)
                {
                    blocks[1, j] = scenesDict.ElementAt(index--).Value;
                    blocks[0, j] = scenesDict.ElementAt(index--).Value;
                    j++;
                }

                scene.AddBlockInsertGrid(blocks, 0.0, new Point(0, 0), -0.001, null);
            }
        }

        /// <summary>
        /// Draws only the uncoiled beam views for the equivalent-load mode. If there is no design
        /// member, no members, or an invalid design member, it shows a message instead and stops.
        /// </summary>
        private void PresentUncoiledViewForEquivalentLoad(Scene2D scene)
        {
            if (ActualDesignMember == null)
            {
                AddNoBeamMessage(scene);
                return;
            }

            if (ActualDesignMember.Members == null || !ActualDesignMember.Members.Any())
            {
                AddNoMemberMessage(scene);
                return;
            }

            if (!PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
            {
                AddNoValidDesignMemberMessage(scene);
                return;
            }

            // For a staged model the last construction stage by time is used. Otherwise stage
            // stays null.
            SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage = null;
            if (Project.IsStructuralModelStaged)
            {
                var stages = ConstructionStageTools.GetConstructionStageOrderedByTime(Project.StructuralModel);
                if (stages != null)
                {
                    stage = stages.LastOrDefault();
                }
            }

            // ByCal placement hands the whole drawing to UncoiledView and skips the grid below.
            if (PresentationSettings.Load.Placement == LoadPlacement.ByCal)
            {
                UncoiledView(scene, true, true, true, false, PresentationSettings.UncoiledView.DimensionLines, false, false, stage, false);
                return;
            }

            Scene2D sceneBeamXY = null;
            var uncoiledViewSettings = new UncoiledViewSetting(true, true, PresentationSettings.UncoiledView.DimensionLines, false, false);
            if (presentationSettings.UncoiledView.ViewXY)
            {
                sceneBeamXY = new Scene2D();
                int xyPageCount;
                UncoiledViewPlane(ActualDesignMember, null, DesignMembers.ActualDesignMember.ActualCss, ActualTendon, Project, sceneBeamXY, CI.Geometry2D.Projection2D.ProjXY, 0,
                                  PresentationSettings.UncoiledView.ScaleFactorXY, uncoiledViewSettings, PresentationSettings, Tendons, stage,
                                  out var matXY, out xyPageCount, false);
            }

            Scene2D sceneBeamXZ = null;
            if (presentationSettings.UncoiledView.ViewXZ)
            {
                sceneBeamXZ = new Scene2D();
                int xzPageCount;
                UncoiledViewPlane(ActualDesignMember, null, DesignMembers.ActualDesignMember.ActualCss, ActualTendon, Project, sceneBeamXZ, CI.Geometry2D.Projection2D.ProjXZ, 0,
                                  PresentationSettings.UncoiledView.ScaleFactorXZ, uncoiledViewSettings, PresentationSettings, Tendons, stage,
                                  out var matXZ, out xzPageCount, false);
            }

            // A two-by-one grid of XY over XZ. A view that is switched off leaves its cell null.
            var blocks = new Scene2D[2, 1];
            blocks[0, 0] = sceneBeamXY;
            blocks[1, 0] = sceneBeamXZ;
            scene.AddBlockInsertGrid(blocks, 0.0, new Point(0, 0), -0.001, null);
        }

        /// <summary>
        /// Decides between the column layout (true) and the two-row layout (false). As a side
        /// effect it fills scenesXY with the Fy and Mz pairs and scenesXZ with the Fz and My pairs.
        /// </summary>
        private static bool AllForcesInLine(IList<Scene2D> scenes, IDictionary<string, Scene2D> scenesDict, IList<Scene2D> scenesXY, IList<Scene2D> scenesXZ,
            TendonDesignerPresentationSettings presentationSettings)
        {
            // AllBelowEach placement always gives the column layout, and the lists are then left
            // untouched.
            bool allInLine = presentationSettings.Load.Placement == GALVENO.UI.Services.Prestress.Settings.LoadPlacement.AllBelowEach;
            if (!allInLine)
            {
                if (presentationSettings.UncoiledView.ViewXY)
                {
                    var sceneFy = GetSceneFromDict("Fy", scenesDict);
                    var header = GetSceneFromDict("FyHeader", scenesDict);
                    AddScenesInBlock(sceneFy, header, scenesXY);

                    var sceneMz = GetSceneFromDict("Mz", scenesDict);
                    header = GetSceneFromDict("MzHeader", scenesDict);
                    AddScenesInBlock(sceneMz, header, scenesXY);
                }

                if (presentationSettings.UncoiledView.ViewXZ)
                {
                    var sceneFz = GetSceneFromDict("Fz", scenesDict);
                    var header = GetSceneFromDict("FzHeader", scenesDict);
                    AddScenesInBlock(sceneFz, header, scenesXZ);

                    var sceneMy = GetSceneFromDict("My", scenesDict);
                    header = GetSceneFromDict("MyHeader", scenesDict);
                    AddScenesInBlock(sceneMy, header, scenesXZ);
                }

                // AddScenesInBlock adds two entries even for null scenes, so each list ends with 0
                // or 4 entries depending only on the view flags. The result is therefore true
                // exactly when one of the two views is switched off.
                allInLine = scenesXY.Count == 0 || scenesXZ.Count == 0;
            }

            return allInLine;
        }

        /// <summary>
        /// Appends header then scene, keeping the list in header/scene pairs.
        /// </summary>
        private static void AddScenesInBlock(Scene2D scene, Scene2D sceneText, IList<Scene2D> sceneBlocks)
        {
            sceneBlocks.Add(sceneText);
            sceneBlocks.Add(scene);
        }

        /// <summary>
        /// Stores the header under name + "Header" before the scene under name. The layouts that
        /// pair entries from the end depend on this order.
        /// </summary>
        private static void AddScenesInBlock(string name, Scene2D scene, Scene2D sceneText, IDictionary<string, Scene2D> sceneBlocks)
        {
            sceneBlocks.Add(name + "Header", sceneText);
            sceneBlocks.Add(name, scene);
        }

        /// <summary>
        /// Inserting the scene and then the header at the same index leaves the header first. For
        /// example, inserting at 0 into [A, B] gives [header, scene, A, B].
        /// </summary>
        private static void InsertScenesInBlock(int index, Scene2D scene, Scene2D sceneText, IList<Scene2D> sceneBlocks)
        {
            sceneBlocks.Insert(index, scene);
            sceneBlocks.Insert(index, sceneText);
        }

        #endregion // PresentEquivalentLoad
    }
}
