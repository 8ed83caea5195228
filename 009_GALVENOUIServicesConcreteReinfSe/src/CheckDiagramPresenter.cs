/*
 * Builds the capacity diagrams for one load combination on a reinforced section and stacks them
 * vertically into a Scene2D. PresentCheckDiagram checks the input and gets an InteractionDiagram,
 * then calls one Present* method per chosen plane: My–Mz, N–M in the load plane, N–My, N–Mz, or
 * eccentricity. Each of these takes boundary lines from the interaction diagram, sizes the axes
 * through a Create*GraphSetting method and TrySetScale, and builds load and capacity label points
 * with the Format* helpers. ReinfSectionModelPresenter.NumberedInteractionDiagram then draws the
 * result. The fromDoc flag runs through every path: documents get no titles, no axis arrows and no
 * message scenes for empty diagrams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using CI.Common;
using CI.Common.UnitConverters;
using CI.GiCL2D;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Statická træída generuje diagramy pracovních bodù
    /// </summary>
    public static class CheckDiagramPresenter
    {
        #region Fields

        /// <summary>
        /// Pen width given to the grid pen of every diagram this class draws, so changing it
        /// changes all five diagram types at once.
        /// </summary>
        private const double AdjacentAreThin = -0.0008;

        #endregion Fields

        #region Methods

        #region OpenMethods

        /// <summary>
        /// Interactive entry point. It reads the five diagram switches from setupPresent and passes
        /// fromDoc as false, so titles, axis arrows and "no data" message scenes are produced.
        /// </summary>
        public static void PresentCheckDiagram(IReinforcedSection reinfSection,
            IReinforcedSectModel reinfSectModel, IResOneCombiBase resultBase,
            IntDiagramSetting intDiagSetting,
            Scene2D scene, SetupPresenter setupPresent, double lcsRotation)
        {

            PresentCheckDiagram(reinfSection,
            reinfSectModel, resultBase, intDiagSetting, scene, setupPresent, lcsRotation,
            setupPresent.PresentDiagramMyMz, setupPresent.PresentDiagramNM,
            setupPresent.PresentDiagramNMy, setupPresent.PresentDiagramNMz,
            setupPresent.PresentDiagramEcc, false);
        }

        /// <summary>
        /// Presentuje diagram únosnosti
        /// </summary>
        /// <param name="reinfSection"> Data vyztuženého prùøezu </param>
        /// <param name="reinfSectModel">  Generovaný model </param>
        /// <param name="resultBase">Bázová tøída výsledku</param>
        /// <param name="intDiagSetting">Nastavení pro urèení kapacity</param>
        /// <param name="scene">Prezentaèní plocha</param>
        /// <param name="setupPresent">Presentaèní nastavení</param>
        public static void PresentCheckDiagram(IReinforcedSection reinfSection,
            IReinforcedSectModel reinfSectModel, IResOneCombiBase resultBase,
            IntDiagramSetting intDiagSetting,
            Scene2D scene, SetupPresenter setupPresent, double lcsRotation,
            bool diagMyMz, bool diagNM, bool diagNMy, bool diagNMz, bool diagEcc,
            bool fromDoc = true)
        {
            // Both a null resultBase and a result of another type fail the type test and raise
            // NullReferenceException with a localized message. Only ResultDiagramCapacityOneCombi
            // results can be drawn.
            if (!(resultBase is ResultDiagramCapacityOneCombi) || resultBase == null)  
            {
                throw new NullReferenceException(StringManager.GetString(
                    ExceptionMessage.ValueIsNull));
            }

            // When the model has no component model marked Css, there is nothing to plot. Only the
            // section title goes into the scene and no diagram is built.
            if (!reinfSectModel.SectCompModels.Any(p => p.CompModelAttribute == CssCompModelAttribute.Css))
            {
                ReinfSectionModelPresenter.DrawSectionTitle(scene);
                return;
            }

            ResultDiagramCapacityOneCombi result = resultBase as ResultDiagramCapacityOneCombi;

            if (reinfSectModel == null ||
                reinfSection == null ||
                result == null)
            {
                return;
            }

            // A diagram already stored on the model is reused when it is an InteractionDiagram.
            // Otherwise intDiagSetting builds one from the model, which can return null.
            InteractionDiagram intDiag = reinfSectModel.IntDiagram as InteractionDiagram != null ?
                reinfSectModel.IntDiagram as InteractionDiagram :
                intDiagSetting.InteractionDiagram(reinfSectModel);

            // Without an interaction diagram, a single message block is inserted at the origin at
            // scale 1, and the stacking step below is skipped.
            if (intDiag == null)
            {
                scene.InsertBlock(CreateMessageScene(
                    Resources.NoDataExist, setupPresent),
                    1, 0.0, new Point(), string.Empty, null, "");

                return;
            }
            // Every diagram scene that survives its checks is appended here. The order of this
            // list is the order passed to InsertBlockStack.
            IList<Scene2D> allScene = new List<Scene2D>();
            #region Diagram MyMz

            // Turning on the eccentricity diagram suppresses the other four diagrams. With diagEcc
            // true, only the eccentricity scene is built, and it may itself fall back to a My–Mz
            // plot.
            Scene2D diagramMyMzScene = diagEcc || !diagMyMz ? null : PresentDiagramMyMz(reinfSection,
                intDiag, result, setupPresent, fromDoc);
            // A circular section, or a hollow section approximated as a circle, drops the N–M and
            // N–Mz scenes further down while keeping My–Mz and N–My.
            bool isCircle = (reinfSection.ShapeType == ShapeType.Circular) ||
                reinfSection.IsHollowSectionApproxCircle;
            if (diagramMyMzScene != null)
            {
                // Titles are added only for interactive display. They are added only when the
                // scene holds at least one item that is not text, so a scene made of text alone
                // gets no title. The title is anchored at the left edge and at the larger of Top
                // and Bottom, with bottom-left alignment.
                if (!fromDoc)
                {
                    if (diagramMyMzScene.Items.Any(item => !(item is Scene2D.Text)))
                    {
                        ReinfSectionModelPresenter.TextElement(diagramMyMzScene,
                        StringManager.GetString(ToolTip.PartialSafetyDiagram_MyMz),
                        Scale2DHelper.Instance.OffsetXAxis,
                        new Point(diagramMyMzScene.Bounds.Left,
                            System.Math.Max(diagramMyMzScene.Bounds.Top, diagramMyMzScene.Bounds.Bottom)),
                        0.0, Scene2D.TextAlign.BottomLeft, null, null);
                    }
                }
                allScene.Add(diagramMyMzScene);
            }
            #endregion

            #region Diagram NM

            // The N–M diagram in the load plane is still computed for circular sections, but the
            // isCircle test below keeps it out of the stack.
            Scene2D diagramNMScene = diagEcc || !diagNM ? null : PresentDiagramNM(reinfSection,
                intDiag, result, setupPresent, fromDoc);

            // For circular sections the N–M scene is discarded here. For those shapes the N–My
            // scene stands in its place.
            if (diagramNMScene != null && !isCircle)
            {
                if (!fromDoc)
                {
                    if (diagramNMScene.Items.Any(item => !(item is Scene2D.Text)))
                    {
                        ReinfSectionModelPresenter.TextElement(diagramNMScene,
                        StringManager.GetString(ToolTip.PartialSafetyDiagram_NMy, StringManager.GetUnit(ToolTip.Newton)),
                        Scale2DHelper.Instance.OffsetXAxis,
                        new Point(diagramNMScene.Bounds.Left,
                            System.Math.Max(diagramNMScene.Bounds.Top, diagramNMScene.Bounds.Bottom)),
                        0.0, Scene2D.TextAlign.BottomLeft, null, null);
                    }
                }
                allScene.Add(diagramNMScene);
            }
            #endregion
            #region Diagram NMy

            // The N–My diagram is added for every section shape, whenever it is requested and not
            // suppressed by diagEcc.
            Scene2D diagramNMyScene = diagEcc || !diagNMy ? null : PresentDiagramNMy(reinfSection,
                intDiag, result, setupPresent, fromDoc);
            if (diagramNMyScene != null)
            {
                if (!fromDoc)
                {
                    if (diagramNMyScene.Items.Any(item => !(item is Scene2D.Text)))
                    {
                        ReinfSectionModelPresenter.TextElement(diagramNMyScene,
                        StringManager.GetString(ToolTip.PartialSafetyDiagram_My),
                        Scale2DHelper.Instance.OffsetXAxis,
                        new Point(diagramNMyScene.Bounds.Left,
                            System.Math.Max(diagramNMyScene.Bounds.Top, diagramNMyScene.Bounds.Bottom)),
                        0.0, Scene2D.TextAlign.BottomLeft, null, null);
                    }
                }
                allScene.Add(diagramNMyScene);
            }

            #endregion
            #region Diagram NMz

            // The N–Mz diagram follows the same rule as N–M and is left out for circular sections.
            Scene2D diagramNMzScene = diagEcc || !diagNMz ? null : PresentDiagramNMz(reinfSection,
                intDiag, result, setupPresent, fromDoc);

            // The same isCircle test as for N–M, so a circular section never shows an N–Mz scene.
            if (diagramNMzScene != null && !isCircle)
            {
                if (!fromDoc)
                {
                    if (diagramNMzScene.Items.Any(item => !(item is Scene2D.Text)))
                    {
                        ReinfSectionModelPresenter.TextElement(diagramNMzScene,
                        StringManager.GetString(ToolTip.PartialSafetyDiagram_Mz),
                        Scale2DHelper.Instance.OffsetXAxis,
                        new Point(diagramNMzScene.Bounds.Left,
                            System.Math.Max(diagramNMzScene.Bounds.Top, diagramNMzScene.Bounds.Bottom)),
                        0.0, Scene2D.TextAlign.BottomLeft, null, null);
                    }
                }
                allScene.Add(diagramNMzScene);
            }
            #endregion
            #region Diagrams ecc

            // The eccentricity diagram also receives the section model and lcsRotation, because it
            // draws the section outline under the boundary lines.
            Scene2D diagramEcc = diagEcc ? PresentDiagramEcc(reinfSection,
                reinfSectModel,
                intDiag, result, setupPresent, lcsRotation, fromDoc) : null;

            if (diagramEcc != null)
            {
                allScene.Add(diagramEcc);
            }

            #endregion
            // All collected scenes are stacked vertically in one block, with the z offset taken
            // from Scale2DHelper. An empty list still reaches InsertBlockStack.
            double zr = Scale2DHelper.GetZOffsetValueForScene();
            ISceneItem sceneItem = scene.InsertBlockStack(allScene, 0.0, new Point(), zr,
                Scene2D.BlockInsertStack.Orientation.Vertical, null);
        }

        #endregion OpenMethods

        #region ClosedMethods

        /// <summary>
        /// Vytvoøí scénu se zprávou místo interakèního grafu
        /// </summary>
        /// <param name="textEmptyResult">Text informuje že nelze nic vypsat</param>
        /// <param name="setupPresent">Základní nastavení prezentace</param>
        /// <returns></returns>
        internal static Scene2D CreateMessageScene(string textEmptyResult,
            SetupPresenter setupPresent)
        {
            // The message scene holds only the wrapped text and one short line. Callers use it in
            // place of a diagram that cannot be drawn.
            Scene2D emptyDiagram = Scene2D.New;
            // The message goes through CutTheText with a space and a newline as its arguments
            // before it is placed.
            string textEmpty = CI.Common.Extensions.String.CutTheText(textEmptyResult, " ", "\n");
            // The text is centred at (0, SizeConvDiag), which ties the message position to the
            // same height setting the N-based diagrams use for their Y size.
            ISceneItem textEmptyInf = ReinfSectionModelPresenter.TextElement(emptyDiagram, textEmpty,
                Scale2DHelper.Instance.OffsetXAxis, new Point(0, setupPresent.SizeConvDiag), 0,
                Scene2D.TextAlign.Center, null, null);
            ISceneItem textLine = emptyDiagram.AddLine(
                new Point(0, setupPresent.SizeConvDiag),
                new Point(0, setupPresent.SizeConvDiag - 0.01),
                new Scene2D.Pen(Colors.Black, 0.0), null);

            return emptyDiagram;
        }

        /// <summary>
        /// Graph setting for the eccentricity plot. Both axes use length converters, the draw scale
        /// is 1:1, and axes are not presented. Unlike the other factories, it sets no ScaleGrid and
        /// does not call TrySetScale.
        /// </summary>
        internal static GraphSetting CreateDefaultGraphSetting()
        {
            GraphSetting graphSetting = new GraphSetting();
            // VectAxis (1, 1) matches the My–Mz setting. The N-based settings use (1, -1).
            graphSetting.VectAxis = new Point(1, 1);

            graphSetting.ConvertorX = ConverterFactory.CreatePLConverter();
            graphSetting.ConvertorY = ConverterFactory.CreatePLConverter();
            graphSetting.ScaleDraw = new Point(1, 1);
            graphSetting.DepictAxisX = "Mz";
            graphSetting.DepictAxisY = "My";

            graphSetting.DepictPointGraphX = "Mz";
            graphSetting.DepictPointGraphY = "My";

            graphSetting.PresentAxis = false;
            // The axis order 2, 1, 0 is the same as in the My–Mz setting, so the eccentricity and
            // moment plots map components to axes in the same way.
            graphSetting.AxisId = new int[]{ 2, 1, 0 };

            return graphSetting;
        }

        /// <summary>
        /// Draws the boundary of eccentricities e = M / N for the combination, with the section
        /// outline under it. It falls back to the My–Mz diagram in two cases: when N is about zero,
        /// and when the drawn scene grows past 1e6 in either direction.
        /// </summary>
        private static Scene2D PresentDiagramEcc(IReinforcedSection reinforceSection,
            IReinforcedSectModel reinfSectModel,
            InteractionDiagram intDiag, ResultDiagramCapacityOneCombi result, SetupPresenter setupPresent,
            double lcsRotation, bool fromDoc)
        {
            if (intDiag == null)
            {
                return null;
            }

            // With N within 0.001 of zero, eccentricities cannot be formed, so the My–Mz diagram
            // is returned instead. This also means CreateRotatedNmLabels, which returns null for N
            // near zero, is not reached with N in that range from here.
            if (UnitHelper.IsZeroApprox(result.Combination.N, 0.001))
            {
                return PresentDiagramMyMz(reinforceSection, intDiag, result, setupPresent, fromDoc);
            }

            // The eccentricity boundary is computed for the combination and rotated by
            // lcsRotation. Later the label points are rotated in the same way, so both sit in the
            // same frame.
            IList<Line2D> boundaryLines = intDiag.IntDiagramEccentricity(result.Combination, lcsRotation);

            // Unlike the other diagrams, an empty eccentricity boundary yields a message scene
            // even for documents.
            if (boundaryLines == null || boundaryLines.Count < 1)
            {
                return CreateMessageScene(Resources.EmptyResult, setupPresent);
            }

            Scene2D scene = Scene2D.New;

            Scene2D.Pen penGrid = new Scene2D.Pen(
                                    Scale2DHelper.Instance.ColorCheckDiag, AdjacentAreThin);

            // The section model is drawn first, so at this point scene.Bounds holds only the
            // section outline. The document size check below depends on that.
            ReinfSectionModelPresenter.PresentSectionModel(reinfSectModel, reinforceSection, scene, setupPresent,
                lcsRotation, false, false, true, false, null, null, null, null);

            // For documents, the diagram is left out when the largest eccentricity is more than 50
            // times the section size in either direction.
            if (fromDoc)
            {
                // Both bounds must be non-zero, within 1e-6, before dividing by them. A degenerate
                // outline therefore skips the 50-times check and the diagram is kept.
                if (!UnitHelper.IsZeroApprox(scene.Bounds.Height, 1e-6))
                {
                    if (!UnitHelper.IsZeroApprox(scene.Bounds.Width, 1e-6))
                    {
                        // MaxBy picks the boundary line with the largest absolute X at either end,
                        // and the next call does the same for Y. Example: for a section 0.3 wide,
                        // any line reaching |X| above 15 drops the diagram from the document.
                        Line2D longestXLine = Extension.MaxBy(boundaryLines,
                            p => System.Math.Max(System.Math.Abs(p.FirstPoint.X), System.Math.Abs(p.LastPoint.X)));
                        Line2D longestYLine = Extension.MaxBy(boundaryLines,
                            p => System.Math.Max(System.Math.Abs(p.FirstPoint.Y), System.Math.Abs(p.LastPoint.Y)));
                        if (longestXLine != null && longestYLine != null)
                        {
                            double maxX = System.Math.Max(System.Math.Abs(longestXLine.FirstPoint.X),
                                System.Math.Abs(longestXLine.LastPoint.X));
                            double maxY = System.Math.Max(System.Math.Abs(longestYLine.FirstPoint.Y),
                                System.Math.Abs(longestYLine.LastPoint.Y));
                            double scale = 50.0;
                            if (UnitHelper.IsGreater(maxX / scene.Bounds.Width, scale, 1e-10) ||
                                UnitHelper.IsGreater(maxY / scene.Bounds.Height, scale, 1e-10))
                            {
                                return null;
                            }
                        }
                    }
                }
            }

            GraphSetting graphSetting = CreateDefaultGraphSetting();
            if (graphSetting == null)
            {
                return CreateMessageScene(Resources.EmptyResult, setupPresent);
            }

            // Both Checked and CheckedPartially count as a passed check for drawing. Any other
            // CheckResult is drawn as not passed.
            graphSetting.CheckResult = result.Results == CheckResult.Checked ||
                result.Results == CheckResult.CheckedPartially;

            graphSetting.IsForDocument = fromDoc;
            graphSetting.PresentArrowAxis = !fromDoc;
            // The label points are eccentricities rotated by lcsRotation. Their positions must
            // stay in the same frame as boundaryLines, which IntDiagramEccentricity rotated.
            IList<InterDiagramLabelPoints> labelsPoints = CreateRotatedNmLabels(result, lcsRotation,
                setupPresent.ShowLoadPoint, setupPresent.ShowCapacityPoints);

            // The scene is passed by ref, so NumberedInteractionDiagram may replace it. That is
            // why the null check follows.
            ReinfSectionModelPresenter.NumberedInteractionDiagram(graphSetting,
                setupPresent.DecimalPlacesForCoordGrid, boundaryLines, labelsPoints, penGrid,
                Scale2DHelper.Instance.OffsetXAxis, ref scene);

            if (scene != null)
            {
                _ = scene.Bounds;
                // A finished scene larger than 1e6 in height or width is replaced by the My–Mz
                // diagram. This test runs on the drawn result, for documents and for interactive
                // display alike.
                if (UnitHelper.IsGreater(scene.Bounds.Height, 1e6, 1e-10) ||
                    UnitHelper.IsGreater(scene.Bounds.Width, 1e6, 1e-10))
                {
                    return PresentDiagramMyMz(reinforceSection, intDiag, result, setupPresent, fromDoc);
                }
            }

            return scene;
        }

        /// <summary>
        /// Setting for the My–Mz plot: Mz on X, My on Y, and N as the third component. It returns
        /// null when TrySetScale finds no usable range, and callers then show a message scene.
        /// </summary>
        internal static GraphSetting CreateNMyMzGraphSetting(IDictionary<int, IList<Line2D>> points, SetupPresenter setupPresent,
            bool fromDoc)
        {
            double scaleDrawX = 0;
            double scaleDrawY = 0;
            double scalePointX = 0;
            double scalePointY = 0;

            // The dictionary holds the boundary lines under key 0. TrySetScale returns the widest
            // X and Y ranges and the largest grid steps over all entries.
            if (!TrySetScale(points,
                setupPresent,
               DiagramPlaneType.MyMz, fromDoc,
               out scaleDrawX, out scaleDrawY, out scalePointX, out scalePointY))
            {
                return null;
            }
            // The draw scale maps the data range onto the configured drawing size. Example:
            // SizeDiag 0.2 over a Mz range of 4000 gives 5e-5 drawing units per unit of moment.
            // Abs keeps the scale positive. TrySetScale already rejects zero ranges, so there is
            // no division by zero.
            double scaleDrawXx = System.Math.Abs(setupPresent.SizeDiag / scaleDrawX);
            double scaleDrawYy = System.Math.Abs(setupPresent.SizeConvDiag / scaleDrawY);
            GraphSetting graphSetting = new GraphSetting();
            graphSetting.VectAxis = new Point(1, 1);
            graphSetting.ConvertorX = ConverterFactory.CreateBendMomentConverter();
            graphSetting.ConvertorY = ConverterFactory.CreateBendMomentConverter();
            graphSetting.ConvertorZ = ConverterFactory.CreateForceConverter();
            graphSetting.ScaleDraw = new Point(scaleDrawXx, scaleDrawYy);
            // The grid decomposition comes from the rounded steps TrySetScale chose, for example
            // 1000 for values up to 3500.
            graphSetting.ScaleGrid = GraphSetting.CalculateDecompositionScale(new Point(scalePointX, scalePointY));
            graphSetting.DepictAxisX = "Mz";
            graphSetting.DepictAxisY = "My";
            graphSetting.DepictAxisZ = "N";

            graphSetting.DepictPointGraphX = "Mz";
            graphSetting.DepictPointGraphY = "My";
            graphSetting.DepictPointGraphZ = "N";

            // The axis order 2, 1, 0 puts the third component first, consistent with Mz on X and
            // My on Y.
            graphSetting.AxisId = new int[]{ 2, 1, 0 };

            return graphSetting;
        }

        /// <summary>
        /// Presentuje diagram únosnosti v rovinì My Mz
        /// </summary>
        /// <param name="reinforceSection"> Data vyztuženého prùøezu </param>
        /// <param name="intDiag">Pracovní diag</param>
        /// <param name="result">Výstupní data pro diagram</param>
        /// <param name="setupPresent">Základní nastavení prezentace</param>
        /// <returns></returns>
        private static Scene2D PresentDiagramMyMz(
            IReinforcedSection reinforceSection,
            InteractionDiagram intDiag, ResultDiagramCapacityOneCombi result, SetupPresenter setupPresent, bool fromDoc)
        {
            if (intDiag == null)
            {
                return null;
            }

            // IntDiagramMyMz returns the boundary at the combination's level. The IsSls flag
            // chooses the limit state that the boundary is computed for.
            IList<Line2D> boundaryLines = intDiag.IntDiagramMyMz(result.Combination, result.IsSls);

            // An empty boundary gives interactive users a message, worded for SLS or ULS according
            // to IsSls. Documents get null instead, which removes this diagram from the stack.
            if (boundaryLines == null || boundaryLines.Count < 1)
            {
                string textEmptyResult = result.IsSls ?
                   Resources.NoSlsDiagramMyMz : Resources.NoDiagramMyMz;
                if (!fromDoc)
                {
                    return CheckDiagramPresenter.CreateMessageScene(
                        textEmptyResult, setupPresent);
                }
                return null;
            }

            // The graph-setting factories take a dictionary of line sets, so the single boundary
            // is wrapped under key 0.
            Dictionary<int, IList<Line2D>> boundaryLinesSet = new Dictionary<int, IList<Line2D>>();
            boundaryLinesSet.Add(0, boundaryLines);

            Scene2D scene = Scene2D.New;

            Scene2D.Pen penGrid = new Scene2D.Pen(Scale2DHelper.Instance.ColorCheckDiag, AdjacentAreThin);

            GraphSetting graphSetting = CreateNMyMzGraphSetting(boundaryLinesSet, setupPresent, fromDoc);

            // A failed scale means the boundary has zero extent in X or Y. In that case a message
            // scene is shown even when the diagram is for a document.
            if (graphSetting == null)
            {
                return CheckDiagramPresenter.CreateMessageScene(
                       Resources.NoDiagramMyMz, setupPresent);
            }

            // ZValue carries the component held fixed for this plane. Here that is N, the
            // component the capacity points are matched against in CreateNmLabels.
            graphSetting.ZValue = result.Combination.N;
            graphSetting.CheckResult = result.Results == CheckResult.Checked ||
                result.Results == CheckResult.CheckedPartially;
            graphSetting.IsForDocument = fromDoc;
            graphSetting.PresentArrowAxis = !fromDoc;
            // Label points use (Mz, My) coordinates, matching DepictAxisX "Mz" and DepictAxisY
            // "My" in the setting.
            IList<InterDiagramLabelPoints> labelsPoints = CreateNmLabels(result,
                setupPresent.ShowLoadPoint, setupPresent.ShowCapacityPoints);

            ReinfSectionModelPresenter.NumberedInteractionDiagram(graphSetting,
                setupPresent.DecimalPlacesForCoordGrid, boundaryLines, labelsPoints, penGrid,
                Scale2DHelper.Instance.OffsetXAxis, ref scene);

            return scene;
        }

        /// <summary>
        /// Setting for the N–My plot: My on X, N on Y, Mz fixed. VectAxis (1, -1) differs from the
        /// My–Mz setting in its second component.
        /// </summary>
        internal static GraphSetting CreateNMyGraphSetting(IDictionary<int, IList<Line2D>> points, SetupPresenter setupPresent,
            bool fromDoc)
        {
            double scaleDrawX = 0;
            double scaleDrawY = 0;
            double scalePointX = 0;
            double scalePointY = 0;

            // Passing DiagramPlaneType.NMy makes the fixed-grid branch of TrySetScale take the Y
            // limit from GridScaleY, not GridScaleX.
            if (!TrySetScale(points,
                setupPresent,
               DiagramPlaneType.NMy, fromDoc,
               out scaleDrawX, out scaleDrawY, out scalePointX, out scalePointY))
            {
                return null;
            }
            // Same mapping as in the other factories. For example, SizeConvDiag 0.2 over an N
            // range of 2000 gives a Y scale of 1e-4.
            double scaleDrawXx = System.Math.Abs(setupPresent.SizeDiag / scaleDrawX);
            double scaleDrawYy = System.Math.Abs(setupPresent.SizeConvDiag / scaleDrawY);
            GraphSetting graphSetting = new GraphSetting();
            graphSetting.VectAxis = new Point(1, -1);
            graphSetting.ConvertorX = ConverterFactory.CreateBendMomentConverter();
            graphSetting.ConvertorY = ConverterFactory.CreateForceConverter();
            graphSetting.ConvertorZ = ConverterFactory.CreateBendMomentConverter();
            graphSetting.ScaleDraw = new Point(scaleDrawXx, scaleDrawYy);
            graphSetting.ScaleGrid = GraphSetting.CalculateDecompositionScale(new Point(scalePointX, scalePointY));
            graphSetting.DepictAxisX = "My";
            graphSetting.DepictAxisY = "N";
            graphSetting.DepictAxisZ = "Mz";

            graphSetting.DepictPointGraphX = "My";
            graphSetting.DepictPointGraphY = "N";
            graphSetting.DepictPointGraphZ = "Mz";

            // Axis order 1, 0, 2 puts My first and N second, matching the depicted X and Y axes.
            graphSetting.AxisId = new int[]{ 1, 0, 2 };

            return graphSetting;
        }

        /// <summary>
        /// Vykresli diagram interakce N My
        /// </summary>
        /// <param name="reinforceSection"> Data vyztuženého prùøezu </param>
        /// <param name="intDiag">Pracovní diag</param>
        /// <param name="result">Výstupní data pro diagram</param>
        /// <param name="setupPresent">Základní nastavení prezentace</param>
        /// <returns></returns>
        private static Scene2D PresentDiagramNMy(
            IReinforcedSection reinforceSection,
            InteractionDiagram intDiag, ResultDiagramCapacityOneCombi result, SetupPresenter setupPresent, bool fromDoc)
        {
            if (intDiag == null)
            {
                return null;
            }

            // The N–My boundary is the section of the interaction surface at the combination's Mz.
            // The labels later keep only capacity points with that same Mz.
            IList<Line2D> boundaryLines = intDiag.IntDiagramNMy(result.Combination, result.IsSls);

            // The same empty-result rule as the other diagrams: a message for interactive use,
            // null for documents.
            if (boundaryLines == null || boundaryLines.Count < 1)
            {
                string textEmptyResult = result.IsSls ?
                   Resources.NoSlsDiagramNMy : Resources.NoDiagramNMy;
                if (!fromDoc)
                {
                    return CheckDiagramPresenter.CreateMessageScene(
                        textEmptyResult, setupPresent);
                }
                return null;
            }

            Dictionary<int, IList<Line2D>> boundaryLinesSet = new Dictionary<int, IList<Line2D>>();
            boundaryLinesSet.Add(0, boundaryLines);

            Scene2D scene = Scene2D.New;

            Scene2D.Pen penGrid = new Scene2D.Pen(
                Scale2DHelper.Instance.ColorCheckDiag, AdjacentAreThin);

            // A null setting here means the N–My boundary has no X or Y extent.
            GraphSetting graphSetting = CreateNMyGraphSetting(boundaryLinesSet, setupPresent, fromDoc);

            if (graphSetting == null)
            {
                return CheckDiagramPresenter.CreateMessageScene(
                       Resources.NoDiagramNMy, setupPresent);
            }

            // Mz is the component held fixed in this plane, and it is passed as ZValue.
            graphSetting.ZValue = result.Combination.Mz;
            graphSetting.CheckResult = result.Results == CheckResult.Checked ||
                result.Results == CheckResult.CheckedPartially;
            graphSetting.IsForDocument = fromDoc;
            graphSetting.PresentArrowAxis = !fromDoc;
            // Load and capacity points are placed at (My, N), and capacity points are filtered by
            // Mz.
            IList<InterDiagramLabelPoints> labelsPoints = CreateMyLabels(result,
                setupPresent.ShowLoadPoint, setupPresent.ShowCapacityPoints);

            ReinfSectionModelPresenter.NumberedInteractionDiagram(graphSetting,
                setupPresent.DecimalPlacesForCoordGrid, boundaryLines, labelsPoints, penGrid,
                Scale2DHelper.Instance.OffsetXAxis, ref scene);

            return scene;
        }

        /// <summary>
        /// Setting for the N–M plot in the load plane. The X axis is labelled "M" while point
        /// labels still name My, N and Mz. DepictZValueInGraphPoint is off, so the fixed value is
        /// not printed at points.
        /// </summary>
        internal static GraphSetting CreateNMGraphSetting(IDictionary<int, IList<Line2D>> points, SetupPresenter setupPresent,
            bool fromDoc)
        {
            double scaleDrawX = 0;
            double scaleDrawY = 0;
            double scalePointX = 0;
            double scalePointY = 0;

            // Passing DiagramPlaneType.NM makes the fixed-grid branch use GridScaleY for the Y
            // limit, as for the other N planes.
            if (!TrySetScale(points,
                setupPresent,
               DiagramPlaneType.NM, fromDoc,
               out scaleDrawX, out scaleDrawY, out scalePointX, out scalePointY))
            {
                return null;
            }
            double scaleDrawXx = System.Math.Abs(setupPresent.SizeDiag / scaleDrawX);
            double scaleDrawYy = System.Math.Abs(setupPresent.SizeConvDiag / scaleDrawY);

            GraphSetting graphSetting = new GraphSetting();
            graphSetting.VectAxis = new Point(1, -1);
            graphSetting.ConvertorX = ConverterFactory.CreateBendMomentConverter();
            graphSetting.ConvertorY = ConverterFactory.CreateForceConverter();
            graphSetting.ConvertorZ = ConverterFactory.CreateBendMomentConverter();
            graphSetting.ScaleDraw = new Point(scaleDrawXx, scaleDrawYy);
            graphSetting.ScaleGrid = GraphSetting.CalculateDecompositionScale(new Point(scalePointX, scalePointY));
            graphSetting.DepictAxisX = "M";
            graphSetting.DepictAxisY = "N";

            graphSetting.DepictPointGraphX = "My";
            graphSetting.DepictPointGraphY = "N";
            graphSetting.DepictPointGraphZ = "Mz";

            graphSetting.DepictZValueInGraphPoint = false;
            // The axis order is the same as in the N–My setting.
            graphSetting.AxisId = new int[] { 1, 0, 2 };

            return graphSetting;
        }

        /// <summary>
        /// Vykresli diagram interakce N M v rovinì zatížení
        /// </summary>
        /// <param name="reinforceSection"> Data vyztuženého prùøezu </param>
        /// <param name="intDiag">Pracovní diag</param>
        /// <param name="result">Výstupní data pro diagram</param>
        /// <param name="setupPresent">Základní nastavení prezentace</param>
        /// <returns></returns>
        private static Scene2D PresentDiagramNM(
            IReinforcedSection reinforceSection,
            InteractionDiagram intDiag, ResultDiagramCapacityOneCombi result, SetupPresenter setupPresent, bool fromDoc)
        {
            // Builds the N–M diagram in the plane of the resultant moment. It derives a direction
            // vector and a plane angle from My and Mz, then asks the interaction diagram for that
            // plane.
            Vector3D moments = default(Vector3D);

            if (intDiag == null)
            {
                return null;
            }

            // The direction vector is (0, Mz, -My). When both moments are within 1e-9 of zero it
            // is (0, 0, 1) instead, so the projection has a non-zero direction to use.
            if (result.Combination != null)
            {
                double momentX = 0.0;
                double momentY = result.Combination.Mz;
                // Example: My = 50 and Mz = 20 give moments (0, 20, -50). My = Mz = 0 gives (0, 0,
                // 1).
                double momentZ = UnitHelper.IsZeroApprox(result.Combination.My, 1e-9) &&
                    UnitHelper.IsZeroApprox(result.Combination.Mz, 1e-9) ?
                    1.0 : -result.Combination.My;
                moments = new Vector3D(momentX, momentY, momentZ);
            }
            else
            {
                moments = new Vector3D(0, 0, 0);
            }

            // The plane angle is |atan(Mz / My)| in degrees, which lies between 0 and 90. With My
            // within 1e-6 of zero the angle is set to 90, which also avoids dividing by zero.
            double rotateIDPlane;
            if (!UnitHelper.IsZeroApprox(System.Math.Abs(result.Combination.My), 1e-6))
            {
                rotateIDPlane = UnitHelper.RadToDeg(System.Math.Abs(
                    System.Math.Atan(result.Combination.Mz / result.Combination.My)));
            }
            else
            {
                rotateIDPlane = 90.0;
            }

            InternalForce forceBase = new InternalForce(result.Combination.N,
                result.Combination.My, result.Combination.Mz);
            // When the plane angle is 0.001 degrees or less, Mz is treated as zero in both the
            // force and the direction vector. Example: My = 100 and Mz = 0.001 give atan(1e-5),
            // about 5.7e-4 degrees, so Mz is dropped.
            if (UnitHelper.IsLessOrEqual(rotateIDPlane, 0.001, 1e-10))
            {
                forceBase.Mz = 0;
                moments.Y = 0;
            }

            // IntDiagramPlane receives forceBase, possibly with Mz zeroed, so the boundary is cut
            // in the plane set by that force.
            IList<Line2D> boundaryLines = intDiag.IntDiagramPlane(forceBase, result.IsSls);

            // For ULS results an empty boundary uses the general NoDataExist message, not a
            // diagram-specific one.
            if (boundaryLines == null || boundaryLines.Count < 1)
            {
                string textEmptyResult = result.IsSls ?
                   Resources.NoSlsDiagramNM : Resources.NoDataExist;
                if (!fromDoc)
                {
                    return CheckDiagramPresenter.CreateMessageScene(
                        textEmptyResult, setupPresent);
                }
                return null;
            }

            Dictionary<int, IList<Line2D>> boundaryLinesSet = new Dictionary<int, IList<Line2D>>();
            boundaryLinesSet.Add(0, boundaryLines);

            Scene2D scene = Scene2D.New;

            Scene2D.Pen penGrid = new Scene2D.Pen(
                Scale2DHelper.Instance.ColorCheckDiag, AdjacentAreThin);

            GraphSetting graphSetting = CreateNMGraphSetting(boundaryLinesSet, setupPresent, fromDoc);

            if (graphSetting == null)
            {
                return CheckDiagramPresenter.CreateMessageScene(
                       Resources.NoDataExist, setupPresent);
            }

            // Mz is stored as ZValue, but the NM setting switches off printing it at graph points.
            graphSetting.ZValue = result.Combination.Mz;
            graphSetting.CheckResult = result.Results == CheckResult.Checked ||
                result.Results == CheckResult.CheckedPartially;
            graphSetting.IsForDocument = fromDoc;
            graphSetting.PresentArrowAxis = !fromDoc;
            // The labels receive the same moments vector, so their X positions come from the same
            // projection direction as the chosen plane.
            IList<InterDiagramLabelPoints> labelsPoints = CreateEccentricityLabels(result, moments,
                setupPresent.ShowLoadPoint, setupPresent.ShowCapacityPoints);

            ReinfSectionModelPresenter.NumberedInteractionDiagram(graphSetting,
                setupPresent.DecimalPlacesForCoordGrid, boundaryLines, labelsPoints, penGrid,
                Scale2DHelper.Instance.OffsetXAxis, ref scene);

            return scene;
        }

        /// <summary>
        /// Setting for the N–Mz plot: Mz on X, N on Y, My fixed. Axis order 2, 0, 1 puts Mz first
        /// and N second.
        /// </summary>
        internal static GraphSetting CreateNMzGraphSetting(IDictionary<int, IList<Line2D>> points,
            SetupPresenter setupPresent,
            bool fromDoc)
        {
            double scaleDrawX = 0;
            double scaleDrawY = 0;
            double scalePointX = 0;
            double scalePointY = 0;

            // Passing DiagramPlaneType.NMz makes the fixed-grid Y limit come from GridScaleY.
            if (!TrySetScale(points,
                setupPresent,
               DiagramPlaneType.NMz, fromDoc,
               out scaleDrawX, out scaleDrawY, out scalePointX, out scalePointY))
            {
                return null;
            }

            double scaleDrawXx = System.Math.Abs(setupPresent.SizeDiag / scaleDrawX);
            double scaleDrawYy = System.Math.Abs(setupPresent.SizeConvDiag / scaleDrawY);

            GraphSetting graphSetting = new GraphSetting();
            graphSetting.VectAxis = new Point(1, -1);
            graphSetting.ConvertorX = ConverterFactory.CreateBendMomentConverter();
            graphSetting.ConvertorY = ConverterFactory.CreateForceConverter();
            graphSetting.ConvertorZ =  ConverterFactory.CreateBendMomentConverter();
            graphSetting.ScaleDraw = new Point(scaleDrawXx, scaleDrawYy);
            graphSetting.ScaleGrid = GraphSetting.CalculateDecompositionScale(new Point(scalePointX, scalePointY));
            graphSetting.DepictAxisX = "Mz";
            graphSetting.DepictAxisY = "N";
            graphSetting.DepictAxisZ = "My";

            graphSetting.DepictPointGraphX = "Mz";
            graphSetting.DepictPointGraphY = "N";
            graphSetting.DepictPointGraphZ = "My";

            graphSetting.AxisId = new int[]{ 2, 0, 1 };

            return graphSetting;
        }

        /// <summary>
        /// Vykresli diagram interakce N Mz
        /// </summary>
        /// <param name="reinforceSection"> Data vyztuženého prùøezu </param>
        /// <param name="intDiag">Pracovní diag</param>
        /// <param name="result">Výstupní data pro diagram</param>
        /// <param name="setupPresent">Základní nastavení prezentace</param>
        /// <returns></returns>
        private static Scene2D PresentDiagramNMz(
            IReinforcedSection reinforceSection,
            InteractionDiagram intDiag, ResultDiagramCapacityOneCombi result, SetupPresenter setupPresent, bool fromDoc)
        {
            if (intDiag == null)
            {
                return null;
            }

            // The N–Mz boundary is taken at the combination's My, and the labels filter capacity
            // points by that same My.
            IList<Line2D> boundaryLines = intDiag.IntDiagramNMz(result.Combination, result.IsSls);

            if (boundaryLines == null || boundaryLines.Count < 1)
            {
                string textEmptyResult = result.IsSls ?
                   Resources.NoSlsDiagramNMz : Resources.NoDiagramNMz;
                if (!fromDoc)
                {
                    return CheckDiagramPresenter.CreateMessageScene(
                        textEmptyResult, setupPresent);
                }
                return null;
            }

            Dictionary<int, IList<Line2D>> boundaryLinesSet = new Dictionary<int, IList<Line2D>>();
            boundaryLinesSet.Add(0, boundaryLines);

            Scene2D scene = Scene2D.New;

            Scene2D.Pen penGrid = new Scene2D.Pen(
                Scale2DHelper.Instance.ColorCheckDiag, AdjacentAreThin);

            // A null result here means the N–Mz boundary has zero extent in X or Y, and a message
            // scene replaces the diagram.
            GraphSetting graphSetting = CreateNMzGraphSetting(boundaryLinesSet, setupPresent, fromDoc);

            if (graphSetting == null)
            {
                return CheckDiagramPresenter.CreateMessageScene(
                       Resources.NoDiagramNMz, setupPresent);
            }

            // My is the component held fixed in the N–Mz plane.
            graphSetting.ZValue = result.Combination.My;
            graphSetting.CheckResult = result.Results == CheckResult.Checked ||
                result.Results == CheckResult.CheckedPartially;
            graphSetting.IsForDocument = fromDoc;
            graphSetting.PresentArrowAxis = !fromDoc;
            IList<InterDiagramLabelPoints> labelsPoints = CreateMzLabels(result,
                setupPresent.ShowLoadPoint, setupPresent.ShowCapacityPoints);

            ReinfSectionModelPresenter.NumberedInteractionDiagram(graphSetting,
                setupPresent.DecimalPlacesForCoordGrid, boundaryLines, labelsPoints, penGrid,
                Scale2DHelper.Instance.OffsetXAxis, ref scene);

            return scene;
        }


        #region LabelStacks

        /// <summary>
        /// Vytvoøí popisky bodù pro diagram My Mz
        /// </summary>
        /// <param name="result">Výsledek z objektu combinace</param>
        /// <param name="showLoadPoint">Zobrazit bod zatížení</param>
        /// <param name="showCapacityPoints">Zobrazit body únosnosti</param>
        /// <returns></returns>
        internal static IList<InterDiagramLabelPoints> CreateNmLabels(ResultDiagramCapacityOneCombi result,
            bool showLoadPoint, bool showCapacityPoints)
        {
            // The load point sits at (Mz, My). Detection and reserved capacity points are added
            // only when their N equals the combination's N within 0.1, so only points at the
            // plotted N level appear. Both kinds use LabelPointType.DetectPoint.
            IList<InterDiagramLabelPoints> labelPointss = new List<InterDiagramLabelPoints>();

            if (showLoadPoint)
            {
                labelPointss.Add(new InterDiagramLabelPoints(new Point(result.Combination.Mz, result.Combination.My),
                    FormatForces(result.Combination.N, result.Combination.My, result.Combination.Mz),
                    LabelPointType.LoadPoint,
                    result.Combination.N,
                    result.Combination.My,
                    result.Combination.Mz));
            }

            if (showCapacityPoints)
            {
                if (result.DetectionForce != null)
                {
                    // Example: a combination N of -500 accepts a detection force with N -500.05
                    // and rejects one with N -500.2.
                    if (UnitHelper.AreEqual(result.DetectionForce.N, result.Combination.N, 0.1))
                    {
                        labelPointss.Add(new InterDiagramLabelPoints(new Point(result.DetectionForce.Mz,
                                  result.DetectionForce.My),
                            FormatForces(result.DetectionForce.N, result.DetectionForce.My,
                            result.DetectionForce.Mz),
                            LabelPointType.DetectPoint,
                            result.DetectionForce.N,
                            result.DetectionForce.My,
                            result.DetectionForce.Mz));
                    }
                }

                if (result.ReservedForce != null)
                {
                    if (UnitHelper.AreEqual(result.ReservedForce.N, result.Combination.N, 0.1))
                    {
                        labelPointss.Add(new InterDiagramLabelPoints(new Point(result.ReservedForce.Mz,
                            result.ReservedForce.My),
                            FormatForces(result.ReservedForce.N, result.ReservedForce.My,
                            result.ReservedForce.Mz),
                            LabelPointType.DetectPoint,
                            result.ReservedForce.N,
                            result.ReservedForce.My,
                            result.ReservedForce.Mz));
                    }
                }
            }

            return labelPointss;
        }

        /// <summary>
        /// Vytvoøí popisky bodù pro diagram výstøedností otoèený o natoèení LSS
        /// </summary>
        /// <param name="result">Výsledek z objektu combinace</param>
        /// <param name="lcsRotation">Natoèení lokálního souøadného systému</param>
        /// <param name="showLoadPoint">Zobrazit bod zatížení</param>
        /// <param name="showCapacityPoints">Zobrazit body únosnosti</param>
        /// <returns></returns>
        internal static IList<InterDiagramLabelPoints> CreateRotatedNmLabels(ResultDiagramCapacityOneCombi result,
            double lcsRotation, bool showLoadPoint, bool showCapacityPoints)
        {
            // Eccentricities need a non-zero N. When N is within 1e-9 of zero the method returns
            // null, not an empty list.
            if (UnitHelper.IsZeroApprox(result.Combination.N, 1e-9))
            {
                return null;
            }

            // |N| is used, so the sign of each eccentricity follows the moment alone. Example: N =
            // -200 and Mz = 20 give an X of 0.1.
            double absN = System.Math.Abs(result.Combination.N);
            IList<InterDiagramLabelPoints> labelPointss = new List<InterDiagramLabelPoints>();
            Matrix rotation = default(Matrix);
            // The Matrix starts as identity. Rotate takes degrees, so lcsRotation, given in
            // radians, is converted first. Example: lcsRotation π/2 turns (1, 0) into about (0,
            // 1).
            rotation.Rotate(lcsRotation * 180.0 / System.Math.PI);
            Point loadPoint = default(Point);

            if (showLoadPoint)
            {
                // The load point is (Mz/|N|, My/|N|) before rotation, which matches the ey and ez
                // texts from FormatEccentricity.
                loadPoint = new Point(result.Combination.Mz / absN, result.Combination.My / absN);
                InterDiagramLabelPoints loadLabel = new InterDiagramLabelPoints(rotation.Transform(loadPoint),
                    FormatEccentricity(result.Combination.N, result.Combination.My, result.Combination.Mz),
                    LabelPointType.LoadPoint,
                    result.Combination.N,
                    result.Combination.My,
                    result.Combination.Mz);
                labelPointss.Add(loadLabel);
            }

            if (showCapacityPoints)
            {
                if (result.DetectionForce != null)
                {
                    // Capacity points are kept only when their N matches the combination's N
                    // within 0.1. They are divided by the combination's |N|, not by their own.
                    if (UnitHelper.AreEqual(result.DetectionForce.N, result.Combination.N, 0.1))
                    {
                        InterDiagramLabelPoints detectionLabel = new InterDiagramLabelPoints(
                            rotation.Transform(new Point(result.DetectionForce.Mz / absN, result.DetectionForce.My / absN)),
                            FormatEccentricity(result.DetectionForce.N, result.DetectionForce.My, result.DetectionForce.Mz),
                            LabelPointType.DetectPoint,
                            result.DetectionForce.N,
                            result.DetectionForce.My,
                            result.DetectionForce.Mz);
                        labelPointss.Add(detectionLabel);
                    }
                }

                if (result.ReservedForce != null)
                {
                    if (UnitHelper.AreEqual(result.ReservedForce.N, result.Combination.N, 0.1))
                    {
                        InterDiagramLabelPoints reservedLabel = new InterDiagramLabelPoints(
                            rotation.Transform(new Point(result.ReservedForce.Mz / absN, result.ReservedForce.My / absN)),
                            FormatEccentricity(result.ReservedForce.N, result.ReservedForce.My, result.ReservedForce.Mz),
                            LabelPointType.DetectPoint,
                            result.ReservedForce.N,
                            result.ReservedForce.My,
                            result.ReservedForce.Mz);
                        labelPointss.Add(reservedLabel);
                    }
                }
            }

            return labelPointss;
        }

        /// <summary>
        /// Vytvoøí popisky bodù pro diagram N My
        /// </summary>
        /// <param name="result">Výsledek z objektu combinace</param>
        /// <param name="showLoadPoint">Zobrazit bod zatížení</param>
        /// <param name="showCapacityPoints">Zobrazit body únosnosti</param>
        /// <returns></returns>
        internal static IList<InterDiagramLabelPoints> CreateMyLabels(ResultDiagramCapacityOneCombi result,
            bool showLoadPoint, bool showCapacityPoints)
        {
            // The load point sits at (My, N). Capacity points are kept only when their Mz equals
            // the combination's Mz within 0.1, so they lie in the plotted N–My section.
            IList<InterDiagramLabelPoints> labelPointss = new List<InterDiagramLabelPoints>();

            if (showLoadPoint)
            {
                labelPointss.Add(new InterDiagramLabelPoints(new Point(result.Combination.My,
                    result.Combination.N),
                    FormatForces(result.Combination.N, result.Combination.My, result.Combination.Mz),
                    LabelPointType.LoadPoint,
                    result.Combination.N,
                    result.Combination.My,
                    result.Combination.Mz));
            }

            if (showCapacityPoints)
            {
                if (result.DetectionForce != null)
                {
                    // The filter is on Mz, the component held fixed in this plane. A capacity
                    // point with a different Mz lies outside the drawn section.
                    if (UnitHelper.AreEqual(result.DetectionForce.Mz, result.Combination.Mz, 0.1))
                    {
                        labelPointss.Add(new InterDiagramLabelPoints(new Point(result.DetectionForce.My,
                                  result.DetectionForce.N),
                                FormatForces(result.DetectionForce.N, result.DetectionForce.My,
                                result.DetectionForce.Mz),
                            LabelPointType.DetectPoint,
                            result.DetectionForce.N,
                            result.DetectionForce.My,
                            result.DetectionForce.Mz));
                    }
                }

                if (result.ReservedForce != null)
                {
                    if (UnitHelper.AreEqual(result.ReservedForce.Mz, result.Combination.Mz, 0.1))
                    {
                        labelPointss.Add(new InterDiagramLabelPoints(new Point(result.ReservedForce.My,
                                 result.ReservedForce.N),
                            FormatForces(result.ReservedForce.N, result.ReservedForce.My, result.ReservedForce.Mz),
                            LabelPointType.DetectPoint,
                            result.ReservedForce.N,
                            result.ReservedForce.My,
                            result.ReservedForce.Mz));
                    }
                }
            }

            return labelPointss;
        }

        /// <summary>
        /// Vytvoøí popisky bodù pro diagram N Mz
        /// </summary>
        /// <param name="result">Výsledek z objektu combinace</param>
        /// <param name="showLoadPoint">Zobrazit bod zatížení</param>
        /// <param name="showCapacityPoints">Zobrazit body únosnosti</param>
        /// <returns></returns>
        internal static IList<InterDiagramLabelPoints> CreateMzLabels(ResultDiagramCapacityOneCombi result,
            bool showLoadPoint, bool showCapacityPoints)
        {
            // The load point sits at (Mz, N). Capacity points are kept only when their My matches
            // the combination's My within 0.1.
            IList<InterDiagramLabelPoints> labelPointss = new List<InterDiagramLabelPoints>();

            if (showLoadPoint)
            {
                labelPointss.Add(new InterDiagramLabelPoints(new Point(result.Combination.Mz,
                    result.Combination.N),
                    FormatForces(result.Combination.N, result.Combination.My, result.Combination.Mz),
                    LabelPointType.LoadPoint,
                    result.Combination.N,
                    result.Combination.My,
                    result.Combination.Mz));
            }

            if (showCapacityPoints)
            {
                if (result.DetectionForce != null)
                {
                    // The filter is on My, the fixed component of the N–Mz plane, with the same
                    // 0.1 tolerance as the other label builders.
                    if (UnitHelper.AreEqual(result.DetectionForce.My, result.Combination.My, 0.1))
                    {
                        labelPointss.Add(new InterDiagramLabelPoints(new Point(result.DetectionForce.Mz,
                                  result.DetectionForce.N),
                            FormatForces(
                                result.DetectionForce.N,
                                result.DetectionForce.My,
                                result.DetectionForce.Mz),
                            LabelPointType.DetectPoint,
                            result.DetectionForce.N,
                            result.DetectionForce.My,
                            result.DetectionForce.Mz));
                    }
                }

                if (result.ReservedForce != null)
                {
                    if (UnitHelper.AreEqual(result.ReservedForce.My, result.Combination.My, 0.1))
                    {
                        labelPointss.Add(new InterDiagramLabelPoints(new Point(result.ReservedForce.Mz,
                            result.ReservedForce.N),
                            FormatForces(
                            result.ReservedForce.N,
                            result.ReservedForce.My,
                            result.ReservedForce.Mz),
                            LabelPointType.DetectPoint,
                            result.ReservedForce.N,
                            result.ReservedForce.My,
                            result.ReservedForce.Mz));
                    }
                }
            }

            return labelPointss;
        }

        /// <summary>
        /// Vytvoøí popisky bodù pro diagram N M v rovinì zatížení
        /// </summary>
        /// <param name="result">Výsledek z objektu combinace</param>
        /// <param name="moments">Smìr roviny zatížení</param>
        /// <param name="showLoadPoint">Zobrazit bod zatížení</param>
        /// <param name="showCapacityPoints">Zobrazit body únosnosti</param>
        /// <returns></returns>
        internal static IList<InterDiagramLabelPoints> CreateEccentricityLabels(ResultDiagramCapacityOneCombi result,
            Vector3D moments, bool showLoadPoint, bool showCapacityPoints)
        {
            // In the load-plane diagram, X is the projection of (0, My, Mz) on the moments
            // direction and Y is N. The printed M is the resultant, signed by the side of X, and
            // the description lists My and Mz.
            IList<InterDiagramLabelPoints> labelPointss = new List<InterDiagramLabelPoints>();
            Point loadPoint = default(Point);

            if (showLoadPoint)
            {
                // The load point's X comes from Vector3DHelper.Projection against the same moments
                // vector PresentDiagramNM built for the plane.
                loadPoint = new Point(Vector3DHelper.Projection(
                    new Point3D(0, result.Combination.My, result.Combination.Mz), moments),
                    result.Combination.N);
                InterDiagramLabelPoints loadLabel = new InterDiagramLabelPoints(loadPoint,
                    FormatNM(result.Combination.N, result.Combination.My, result.Combination.Mz, loadPoint),
                    LabelPointType.LoadPoint,
                    result.Combination.N,
                    result.Combination.My,
                    result.Combination.Mz);
                loadLabel.Description = FormatMoments(result.Combination.My, result.Combination.Mz);
                labelPointss.Add(loadLabel);
            }

            Point detectionPoint = default(Point);
            Point reservedPoint = default(Point);
            if (showCapacityPoints)
            {
                // The tolerance for the on-line test grows with the size of the capacity moments.
                // It is 0.1 up to about 1e7, then 10 raised to (digits - 6), capped at 1000.
                // Example: max(|My|, |Mz|) = 25,000,000 gives CountDigits 7 and a tolerance of 10.
                double tolerance = 0.1;
                if (result.DetectionForce != null)
                {
                    int digits = CountDigits(System.Math.Max(System.Math.Abs(result.DetectionForce.My),
                        System.Math.Abs(result.DetectionForce.Mz)));
                    if (digits > 6)
                    {
                        tolerance = System.Math.Pow(10, digits - 6);
                        tolerance = System.Math.Min(tolerance, 1000);
                    }
                }

                if (result.DetectionForce != null)
                {
                    // A capacity point is shown only when its (My, Mz) pair lies on the line
                    // through the origin and the load's (My, Mz) pair, within the tolerance. This
                    // keeps only points in the same load plane.
                    if (Geometry2DHelper.IsPointOnLine(default(Point),
                        new Point(result.Combination.My, result.Combination.Mz),
                        new Point(result.DetectionForce.My, result.DetectionForce.Mz), tolerance))
                    {
                        detectionPoint = new Point(Vector3DHelper.Projection(
                            new Point3D(0, result.DetectionForce.My, result.DetectionForce.Mz), moments),
                            result.DetectionForce.N);
                        InterDiagramLabelPoints detectionLabel = new InterDiagramLabelPoints(detectionPoint,
                            FormatNM(result.DetectionForce.N, result.DetectionForce.My, result.DetectionForce.Mz,
                            detectionPoint),
                            LabelPointType.DetectPoint,
                            result.DetectionForce.N,
                            result.DetectionForce.My,
                            result.DetectionForce.Mz);
                        detectionLabel.Description = FormatMoments(result.DetectionForce.My, result.DetectionForce.Mz);
                        labelPointss.Add(detectionLabel);
                    }
                }

                // The tolerance is reset before the reserved force is checked, so a large
                // detection force does not widen the test for the reserved force.
                tolerance = 0.1;
                if (result.ReservedForce != null)
                {
                    int digits = CountDigits(System.Math.Max(System.Math.Abs(result.ReservedForce.My),
                        System.Math.Abs(result.ReservedForce.Mz)));
                    if (digits > 6)
                    {
                        tolerance = System.Math.Pow(10, digits - 6);
                        tolerance = System.Math.Min(tolerance, 1000);
                    }
                }

                if (result.ReservedForce != null)
                {
                    if (Geometry2DHelper.IsPointOnLine(default(Point),
                        new Point(result.Combination.My, result.Combination.Mz),
                        new Point(result.ReservedForce.My, result.ReservedForce.Mz), tolerance))
                    {
                        reservedPoint = new Point(Vector3DHelper.Projection(
                            new Point3D(0, result.ReservedForce.My, result.ReservedForce.Mz), moments),
                            result.ReservedForce.N);
                        InterDiagramLabelPoints reservedLabel = new InterDiagramLabelPoints(reservedPoint,
                            FormatNM(result.ReservedForce.N, result.ReservedForce.My, result.ReservedForce.Mz,
                            reservedPoint),
                            LabelPointType.DetectPoint,
                            result.ReservedForce.N,
                            result.ReservedForce.My,
                            result.ReservedForce.Mz);
                        reservedLabel.Description = FormatMoments(result.ReservedForce.My, result.ReservedForce.Mz);
                        labelPointss.Add(reservedLabel);
                    }
                }
            }

            return labelPointss;
        }
        #endregion

        #region Support

        /// <summary>
        /// Counts how many times the value can be divided by ten before it drops to 1 or below,
        /// minus one. Example: 1234 gives 123.4, 12.34, 1.234, 0.1234, a count of 4, so it returns
        /// 3. An exact power of ten returns one less, so 10 gives 0. Values of 10 or less,
        /// including 0, give 0.
        /// </summary>
        private static int CountDigits(double value)
        {
            int count = 0;
            do
            {
                value /= 10.0;
                count++;
            }
            while (value > 1.0);

            return count - 1;
        }

        /// <summary>
        /// Formátuje øetezec výstøedností pro kontrolní body
        /// </summary>
        private static string FormatEccentricity(double n, double my, double mz)
        {
            // Returns an empty string for N within 1e-9 of zero, where no eccentricity exists.
            if (UnitHelper.IsZeroApprox(n, 1e-9))
            {
                return string.Empty;
            }

            PLConverter eccConv = ConverterFactory.CreatePLConverter();
            double absN = System.Math.Abs(n);
            // ey uses Mz and ez uses My, both divided by |N|. Example: N = -200, My = 10 and Mz =
            // 20 give ey = 0.1 and ez = 0.05 before unit conversion.
            return "ey = " + (string)eccConv.Convert(mz / absN, typeof(string), null, null) + "\n" +
                "ez = " + (string)eccConv.Convert(my / absN, typeof(string), null, null);
        }

        /// <summary>
        /// Formátuje øetezec pro kontrolní body pro urèení N My Mz
        /// </summary>
        private static string FormatForces(double n, double my, double mz)
        {
            BendMomentConverter momentConv = ConverterFactory.CreateBendMomentConverter();

            ForceConverter forceConv = ConverterFactory.CreateForceConverter();
            // The three lines are N, My and Mz, each converted to a string with a force or moment
            // converter. The component name is passed as the converter parameter.
            return "N = " + (string)forceConv.Convert(n, typeof(string), "N", null) + "\n" +
                "My = " + (string)momentConv.Convert(my, typeof(string), "My", null) + "\n" +
                "Mz = " + (string)momentConv.Convert(mz, typeof(string), "Mz", null);
        }

        /// <summary>
        /// Formátuje øetezec pro kontrolní body pro urèení N M
        /// </summary>
        private static string FormatNM(double n, double my, double mz, Point point)
        {
            BendMomentConverter momentConv = ConverterFactory.CreateBendMomentConverter();

            ForceConverter forceConv = ConverterFactory.CreateForceConverter();

            // M is the resultant √(My² + Mz²). Example: My = 30 and Mz = 40 give M = 50.
            double m = System.Math.Sqrt(System.Math.Pow(my, 2.0) + System.Math.Pow(mz, 2.0));
            // The sign of M follows the point's side of the X axis: M becomes negative when X is
            // below zero by more than the 0.1 tolerance. Example: a point at X = -5 with My = 30
            // and Mz = 40 prints M = -50.
            if (UnitHelper.IsLess(point.X, 0.0, 0.1))
            {
                m = -m;
            }

            return "N = " + (string)forceConv.Convert(n, typeof(string), "N", null) + "\n" +
                "M = " + (string)momentConv.Convert(m, typeof(string), "My", null);
        }

        /// <summary>
        /// Two-line description of the moment components, used as the Description of eccentricity
        /// labels in the load-plane diagram.
        /// </summary>
        private static string FormatMoments(double my, double mz)
        {
            BendMomentConverter momentConv = ConverterFactory.CreateBendMomentConverter();
            return string.Format("My = {0}\nMz = {1}",
                (string)momentConv.Convert(my, typeof(string), "My", null),
                (string)momentConv.Convert(mz, typeof(string), "Mz", null));
        }

        /// <summary>
        /// Finds, over all line sets, the widest X and Y ranges (scaleDraw*) and the largest grid
        /// steps (scalePoint*). For interactive display with a fixed grid, it may cap the steps. It
        /// returns true only when both ranges exist and differ from zero by more than 0.001. Every
        /// list must be non-empty, because the first and last ordered lines are dereferenced.
        /// </summary>
        private static bool TrySetScale(IDictionary<int, IList<Line2D>> points, SetupPresenter setupPresent,
            DiagramPlaneType planeType, bool fromDoc,
            out double scaleDrawX, out double scaleDrawY, out double scalePointX, out double scalePointY)
        {
            // NaN marks "not yet set", so the first line set always initialises the values. If
            // every list is null the ranges stay NaN and the method returns false.
            scaleDrawX = double.NaN;
            scaleDrawY = double.NaN;
            scalePointX = double.NaN;
            scalePointY = double.NaN;
            double maxX = double.NaN;
            double minX = double.NaN;
            double maxY = double.NaN;
            double minY = double.NaN;

            foreach (KeyValuePair<int, IList<Line2D>> pair in points)
            {
                IList<Line2D> lines = pair.Value;
                if (lines != null)
                {
                    // Lines are ordered by the smaller X of their two ends, descending. The first
                    // line's larger end gives lineMaxX and the last line's smaller end gives
                    // lineMinX. The same is then done for Y.
                    IOrderedEnumerable<Line2D> orderedLines = lines.OrderByDescending(
                        p => System.Math.Min(p.FirstPoint.X, p.LastPoint.X));
                    double lineMaxX = System.Math.Max(orderedLines.FirstOrDefault().FirstPoint.X,
                        orderedLines.FirstOrDefault().LastPoint.X);
                    double lineMinX = System.Math.Min(orderedLines.LastOrDefault().FirstPoint.X,
                        orderedLines.LastOrDefault().LastPoint.X);

                    orderedLines = lines.OrderByDescending(
                        p => System.Math.Min(p.FirstPoint.Y, p.LastPoint.Y));
                    double lineMaxY = System.Math.Max(orderedLines.FirstOrDefault().FirstPoint.Y,
                        orderedLines.FirstOrDefault().LastPoint.Y);
                    double lineMinY = System.Math.Min(orderedLines.LastOrDefault().FirstPoint.Y,
                        orderedLines.LastOrDefault().LastPoint.Y);

                    double rangeX = lineMaxX - lineMinX;
                    double rangeY = lineMaxY - lineMinY;

                    // Each range is kept only if a later set is wider by more than 0.001. Example:
                    // ranges 3000 and then 3000.0005 keep 3000.
                    scaleDrawX = double.IsNaN(scaleDrawX) || UnitHelper.IsGreater(rangeX, scaleDrawX, 0.001) ?
                        rangeX : scaleDrawX;
                    scaleDrawY = double.IsNaN(scaleDrawY) || UnitHelper.IsGreater(rangeY, scaleDrawY, 0.001) ?
                        rangeY : scaleDrawY;

                    maxX = double.IsNaN(maxX) ? lineMaxX : System.Math.Max(maxX, lineMaxX);
                    minX = double.IsNaN(minX) ? lineMinX : System.Math.Min(minX, lineMinX);
                    maxY = double.IsNaN(maxY) ? lineMaxY : System.Math.Max(maxY, lineMaxY);
                    minY = double.IsNaN(minY) ? lineMinY : System.Math.Min(minY, lineMinY);

                    // Each set gets a rounded grid step from its own extremes, and the largest
                    // step over all sets is kept.
                    double gridStepX = GetGridStep(lineMaxX, lineMinX);
                    double gridStepY = GetGridStep(lineMaxY, lineMinY);

                    scalePointX = double.IsNaN(scalePointX) || UnitHelper.IsGreater(gridStepX, scalePointX, 0.001) ?
                        gridStepX : scalePointX;
                    scalePointY = double.IsNaN(scalePointY) || UnitHelper.IsGreater(gridStepY, scalePointY, 0.001) ?
                        gridStepY : scalePointY;
                }
            }

            if (!fromDoc)
            {
                // The fixed-grid cap applies only for interactive display, only outside the
                // eccentricity plane, and only when both grid scales are about 1.0 according to
                // PresenterUtils.IsValueApprox.
                if (setupPresent.IsGridScaleFixed && planeType != DiagramPlaneType.Eccentricity)
                {
                    if (PresenterUtils.IsValueApprox(setupPresent.GridScaleX, 1.0, 0.001))
                    {
                        if (PresenterUtils.IsValueApprox(setupPresent.GridScaleY, 1.0, 0.001))
                        {
                            // Count is the number of whole steps covering the larger of maxX and
                            // |minX|, plus one. The step becomes the smaller of GridScaleX × 1000
                            // and count × step. Example: maxX 3500, minX -1200, step 1000 give
                            // count 4, and the step becomes min(GridScaleX × 1000, 4000).
                            int countX = (int)(System.Math.Max(maxX, System.Math.Abs(minX)) / scalePointX) + 1;
                            scalePointX = System.Math.Min(setupPresent.GridScaleX * 1000.0, countX * scalePointX);
                            int countY = (int)(System.Math.Max(maxY, System.Math.Abs(minY)) / scalePointY) + 1;
                            // In the My–Mz plane both axes carry moments, so the Y limit also
                            // comes from GridScaleX. The N-based planes use GridScaleY for their
                            // force axis.
                            scalePointY = planeType == DiagramPlaneType.MyMz ?
                                System.Math.Min(setupPresent.GridScaleX * 1000.0, countY * scalePointY) :
                                System.Math.Min(setupPresent.GridScaleY * 1000.0, countY * scalePointY);
                        }
                    }
                }
            }

            // A NaN range, or one within 0.001 of zero on either axis, makes the method return
            // false. The caller's graph-setting factory then returns null.
            if (!double.IsNaN(scaleDrawX))
            {
                if (!double.IsNaN(scaleDrawY) && !UnitHelper.IsZeroApprox(scaleDrawX, 0.001))
                {
                    return !UnitHelper.IsZeroApprox(scaleDrawY, 0.001);
                }
            }

            return false;
        }

        /// <summary>
        /// Rounds up to a power of ten that leaves at most 10 whole steps within the larger
        /// absolute value, and halves the step when 2 or fewer remain. Example: 3500 gives 350, 35,
        /// then 3 at step 1000, so 1000. A value of 1800 stops at 1 and gives 500. Any value under
        /// 30 gives 5, the smallest result.
        /// </summary>
        private static double GetGridStep(double first, double second)
        {
            double step = 1.0;
            double maxValue = System.Math.Max(System.Math.Abs(first), System.Math.Abs(second));
            int count = 100;
            do
            {
                step *= 10.0;
                count = (int)(maxValue / step);
            }
            while (count > 10);

            // Halving keeps the grid from having only one or two lines across the range. Example:
            // 1800 at step 1000 would show a single step, so 500 is used.
            if (count <= 2)
            {
                step /= 2.0;
            }

            return step;
        }

        #endregion

        #endregion ClosedMethods

        #endregion Methods
    }
}
