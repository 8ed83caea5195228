/*
 * Builds 2D scenes for the result views of a DRModel2D: a plain model outline overlaid with the
 * user's section cut lines, and the summary view of check results. CheckResultsSceneSummary picks
 * the summary group that matches the check setup. It then dispatches on the drawing setup's
 * summary type and on the group's check type to the ULS method, the SLS method or the reaction
 * scene. The ULS method fetches the ULS combination result and prepares per-part concrete,
 * reinforcement and tendon scenes into fields of the partial class. It then paints them with
 * semaphore or strut-and-tie colours and returns a legend through an out parameter. When there is
 * no result, it returns a not-calculated scene instead.
 */
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign;
using CI.Common;
using CI.Geometry2D;
using CI.GiCL2D;
using System;
using System.Linq;
using System.Windows.Media;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using DRDModeler.Properties;
using System.Collections.Generic;
using System.Windows;
using SyneLin.DRDesignPresenter;
using CI.Common.UnitConverters;
using GALVENO.UI.Presentation2D;
using CI.SceneDrw2D;

namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, DRDPlugIn.IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
        /// <summary>
        /// Draws the model outline and overlays each result section as a dashed line spanning the
        /// whole drawing, with an arrow for its direction and a slash at its start point. A null
        /// model gives an empty scene, and a null or empty section list gives only the model.
        /// </summary>
        public Scene2D InputResultSectionsScene(IDRModel2D model2D, IList<SectionResultSettings> resultSections, PaletteSettingData paletteSetting)
        {
            if (model2D == null)
            {
                return new Scene2D();
            }

            // The setup hides reinforcement, input loads, supports, item names and region fill and
            // keeps the grid, so the section lines stand out against a plain outline; calc case 0
            // is fixed.
            DRModel2DPresenterSetup model2DSetup = CreateModel2DPresenterSetup(null, paletteSetting);
            model2DSetup.DrawReinforcement = false;
            model2DSetup.DrawInputLoad = false;
            model2DSetup.ActualCalcCase = 0;
            model2DSetup.LabelModelItemName = false;
            model2DSetup.FillRegion = false;
            model2DSetup.DrawGrid = true;
            model2DSetup.TypeIdentStr = "drdResults";
            model2DSetup.DrawHangingAsReinforcement = true;
            model2DSetup.DrawSupports = false;
            model2DSetup.ReinforcementResultDiameter = true;

            Scene2D scene = DRModel2DPresenter.DRModel2DScene(model2D, model2DSetup);

            // Sections are added only when the drawing has extent, because the clipping rectangle
            // is taken from the scene bounds.
            if (resultSections != null && resultSections.Count > 0 && !scene.IsEmpty)
            {
                // Closed rectangle of the scene bounds, traced bottom-left, bottom-right,
                // top-right, top-left and back to the start; every section line is clipped against
                // it.
                PolyLine2D boundingRect = new PolyLine2D();

                boundingRect.StartPoint = scene.Bounds.BottomLeft;
                boundingRect.Segments.Add(new LineSegment2D(scene.Bounds.BottomRight));
                boundingRect.Segments.Add(new LineSegment2D(scene.Bounds.TopRight));
                boundingRect.Segments.Add(new LineSegment2D(scene.Bounds.TopLeft));
                boundingRect.Segments.Add(new LineSegment2D(scene.Bounds.BottomLeft));


                System.Windows.Point point1 = new System.Windows.Point();
                System.Windows.Point point2 = new System.Windows.Point();
                System.Windows.Point wallPoint = new System.Windows.Point();
                ISegment2D segment = null;

                // A solid pen for the arrow and a dash-dot pen for the long section line; both
                // draw in red.
                Scene2D.Pen markPen = new Scene2D.Pen(Colors.Red, -0.0008);
                Scene2D.Pen greyPen = new Scene2D.Pen(Colors.Red, -0.0003);
                greyPen.DashDot(-0.003, 0.5);

                foreach (SectionResultSettings sec in resultSections)
                {
                    // Unit vector of the section's stored vector; a zero vector gives a null
                    // direction and the section is skipped.
                    Direction direction = Funcs2D.UnitVector(new System.Windows.Point(sec.BeginX, sec.BeginY), new System.Windows.Point(sec.BeginX, sec.BeginY) + new System.Windows.Vector(sec.VectorX, sec.VectorY));

                    if (direction.IsNull())
                    {
                        continue;
                    }

                    // These are the entry and exit points of the infinite line through the begin
                    // point, so the drawn line crosses the whole drawing even when the stored
                    // vector is short. For example, begin (0,0), vector (1,0) and bounds from
                    // (-2,-1) to (3,1) give points (-2,0) and (3,0).
                    GeomTools2D.GetIntersectionWithPolyline(new System.Windows.Point(sec.BeginX, sec.BeginY), new System.Windows.Vector(sec.VectorX, sec.VectorY), boundingRect, IntersectionType.CrossBegin, false, out point1, out wallPoint, out segment);
                    GeomTools2D.GetIntersectionWithPolyline(new System.Windows.Point(sec.BeginX, sec.BeginY), new System.Windows.Vector(sec.VectorX, sec.VectorY), boundingRect, IntersectionType.CrossEnd, false, out point2, out wallPoint, out segment);
                    // Coincident points mean no usable crossing was found, for example when the
                    // line misses the rectangle. The section's own segment, from begin to begin
                    // plus vector, is drawn instead.
                    if (Funcs2D.Distance(point1, point2).IsZero())
                    {
                        point1 = new System.Windows.Point(sec.BeginX, sec.BeginY);
                        point2 = point1 + new System.Windows.Vector(sec.VectorX, sec.VectorY);

                        // Skips the section if even its own segment has no length.
                        if (Funcs2D.Distance(point1, point2).IsZero())
                        {
                            continue;
                        }
                    }

                    scene.AddLine(point1, point2, greyPen, null);

                    // The arrow has unit length in model coordinates along the direction, whatever
                    // the length of the stored vector.
                    scene.AddLineMarked(new System.Windows.Point(sec.BeginX, sec.BeginY), new System.Windows.Point(sec.BeginX, sec.BeginY) + (System.Windows.Vector)direction, null, Scene2D.CommonShape.ArrowHead, -0.008, markPen, null);

                    scene.AddMark(new System.Windows.Point(sec.BeginX, sec.BeginY), Scene2D.MarkShape.Slash, -0.004, Colors.Red, null);
                }
            }
            return scene;
        }

        /// <summary>
        /// Chooses the summary scene for the check results view. A null checkResultsData, or no
        /// group matching the setup's summary type, gives an empty scene and leaves the legend
        /// null.
        /// </summary>
        private Scene2D CheckResultsSceneSummary(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, bool detailed, out Scene2D sceneLegend)
        {
            sceneLegend = null;
            sceneLegend = null;

            // The group is matched on the check setup's SummaryResultType, while the switch below
            // reads the drawing setup's SummaryResultType.
            SummaryCheckGroupResData groupResult = checkResultsData != null ? checkResultsData.SummaryGroup.Values.FirstOrDefault(cgr => cgr.GroupResult.SummaryResultType == checkSetupData.SummaryResultType) : null;
            if (groupResult == null || groupResult.GroupResult == null)
            {
                return new Scene2D();
            }

            switch (dRDDrawingSetup.SummaryResultType)
            {
                case SummaryResultType.Overall:
                case SummaryResultType.StrutAndTie:

                    // Overall and strut-and-tie views depend on whether the matched group holds a
                    // ULS or an SLS check; any other check type falls through to the
                    // NotImplementedException.
                    switch (groupResult.GroupResult.CheckType)
                    {
                        case SummaryCheckResData.SummaryCheckType.ULSCheck:
                            return CheckResultsSceneSummaryULS(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.SummaryResultType, detailed, out sceneLegend);
                        case SummaryCheckResData.SummaryCheckType.SLSCheck:
                            return CheckResultsSceneSummarySLS(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, detailed, out sceneLegend);
                    }

                    throw new NotImplementedException("CheckResultsSceneSummary");

                // The reaction view does not look at the check type and leaves the legend null.
                case SummaryResultType.ReactionLoadsSummary:
                    return GetResultSceneReaction(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, false);
            }
            // Any other summary type gives an empty scene.
            return new Scene2D();
        }

        /// <summary>
        /// Draws the ULS summary either as utilisation semaphores (Overall) or as strut-and-tie
        /// stress ratios. It stores the prepared scene dictionaries in the shared fields
        /// allResultScenesConcrete, allResultScenesReinforcement, allResultScenesTendon and
        /// allResultScenesBondReinforcement.
        /// </summary>
        private Scene2D CheckResultsSceneSummaryULS(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, SummaryResultType summaryResultType, bool detailed, out Scene2D sceneLegend)
        {
            // May be null or hold no results; that case is handled by the not-calculated branch at
            // the end.
            IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.CombinationULS);
            sceneLegend = null;
            // The model matrix scales only the vertical axis by ExceededScaleZ. For example, with
            // ExceededScaleZ 2 the point (1,1) maps to (1,2).
            Matrix modelMatrix = new Matrix();
            modelMatrix.Scale(1d, dRDDrawingSetup.ExceededScaleZ);
            // The resolved increment index is passed to every drawing and label call below, while
            // scene preparation receives checkSetupData.ActualIncrementIndex directly.
            int actualIncrementIndex = GetActualIncrementIndexFromSetup(result, checkSetupData);

            if (result != null && result.HasResult)
            {
                Scene2D scene = new Scene2D();
                switch (summaryResultType)
                {
                    case SummaryResultType.Overall:
                        {
                            // Each key of the returned dictionary is a scene and each value is the
                            // list of member parts drawn in it; with no scenes there is nothing to
                            // paint, so an empty scene is returned.
                            allResultScenesConcrete = PrepareSceneConcreteParts(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, false);
                            if (allResultScenesConcrete.Count == 0)
                            {
                                return new Scene2D();
                            }

                            // Pairs the first concrete scene with the bars of the first
                            // reinforcement scene. This way the combined strain and bond semaphore
                            // is painted onto the concrete scene that this branch returns.
                            IDictionary<Scene2D, IList<IReinforcement2D>> allResultScenesReinforcementPart = new Dictionary<Scene2D, IList<IReinforcement2D>>();
                            allResultScenesReinforcement = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out _);
                            if (allResultScenesReinforcement.Count > 0)
                            {
                                var reinforcementSceneItem = allResultScenesReinforcement.FirstOrDefault();
                                allResultScenesReinforcementPart.Add(allResultScenesConcrete.FirstOrDefault().Key, reinforcementSceneItem.Value.Reinforcement);
                            }

                            // Tendon scenes are prepared and stored in the field, but this branch
                            // paints none of them.
                            allResultScenesTendon = PrepareSceneTendon(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out _);

                            // Bond scenes come from a second call with the same arguments as the
                            // reinforcement call, giving a dictionary separate from
                            // allResultScenesReinforcement.
                            allResultScenesBondReinforcement = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out _);
                            int countBnte = allResultScenesBondReinforcement.Count;

                            // One lower limit is shared by the concrete, reinforcement and bond
                            // semaphores.
                            double limitValue = checkSetupData.LowerLimitSatisfyCheck;

                            // strain of concrete
                            DRResult2DPresenter.DrawStrainSemaphore(allResultScenesConcrete, DRResult2DPresenter.SemaphoreType.StorageFactor, limitValue, model2D, result, modelMatrix, actualIncrementIndex, !dRDDrawingSetup.DrawResultOnSegmentPart, ref sceneLegend);

                            // strain of reinforcement
                            Dictionary<Color, Color> paletteSetup = new Dictionary<Color, Color>();
                            // In the combined semaphore, light grey is replaced by transparent.
                            paletteSetup.Add(Colors.LightGray, Colors.Transparent);
                            // The legend from this call seeds sceneLegendReinforcement, which the
                            // next two calls extend by ref; it stays local to this branch.
                            DRResult1DPresenter.DrawStrainAndBondSemaphoreValue(allResultScenesReinforcementPart, limitValue, model2D, result, 1d, modelMatrix, actualIncrementIndex, paletteSetup, !dRDDrawingSetup.DrawResultOnSegmentPart, true, out Scene2D sceneLegendReinforcement);
                            DRResult1DPresenter.DrawStrainSemaphoreValue(allResultScenesReinforcement, limitValue, model2D, result, 1d, modelMatrix, actualIncrementIndex, !dRDDrawingSetup.DrawResultOnSegmentPart, true, ref sceneLegendReinforcement);

                            // bond of reinforcement
                            DRResult1DPresenter.DrawBondSemaphoreValue(allResultScenesBondReinforcement, limitValue, model2D, result, 1d, modelMatrix, actualIncrementIndex, !dRDDrawingSetup.DrawResultOnSegmentPart, true, ref sceneLegendReinforcement);

                            // Returns the first concrete scene, which also carries the combined
                            // reinforcement semaphore.
                            return allResultScenesConcrete.FirstOrDefault().Key;
                        }
                    // Draws stress ratios of concrete, reinforcement and tendons and returns a
                    // separate combined scene rather than the per-part scenes.
                    case SummaryResultType.StrutAndTie:
                        {
                            // concrete
                            DRResult2DPresenter.SaTType saTType = DRResult2DPresenter.SaTType.Stress;
                            // The Arrows presentation draws concrete as lines; every other choice
                            // keeps the stress drawing.
                            if (checkSetupData.StrutAndTieResultType == ReinforSetupData.DesignPresentationType.Arrows)
                            {
                                saTType = DRResult2DPresenter.SaTType.Lines;
                            }

                            allResultScenesConcrete = PrepareSceneConcreteParts(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, false);
                            if (allResultScenesConcrete.Count == 0)
                            {
                                return new Scene2D();
                            }

                            // Each dictionary below is copied and given an extra entry mapping
                            // this scene to the first entry's value. Each draw call therefore
                            // paints the per-part scenes and also this combined scene, which is
                            // the one returned.
                            Scene2D interpolationStateScene = new Scene2D();

                            // reinforcement, bond of reinforcement and prestressing
                            allResultScenesReinforcement = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out _);
                            IDictionary<Scene2D, IList<MemberPart2D>> allResultScenesConcreteSce = allResultScenesConcrete.ToDictionary(it => it.Key, it => it.Value);
                            allResultScenesConcreteSce.Add(interpolationStateScene, allResultScenesConcrete.First().Value);

                            IDictionary<Scene2D, ReinforcementScene> allResultScenesReinforcementSce = allResultScenesReinforcement.ToDictionary(it => it.Key, it => it.Value);
                            // The extra entry is added only when reinforcement scenes exist,
                            // because First() throws on an empty dictionary; tendons follow the
                            // same rule.
                            if (allResultScenesReinforcement.Count > 0)
                            {
                                allResultScenesReinforcementSce.Add(interpolationStateScene, allResultScenesReinforcement.First().Value);
                            }

                            allResultScenesTendon = PrepareSceneTendon(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out _);
                            IDictionary<Scene2D, TendonScene> allResultScenesTendonSce = allResultScenesTendon.ToDictionary(it => it.Key, it => it.Value);
                            if (allResultScenesTendon.Count > 0)
                            {
                                allResultScenesTendonSce.Add(interpolationStateScene, allResultScenesTendon.First().Value);
                            }

                            // In this branch, the bond field refers to the same dictionary as the
                            // reinforcement field.
                            allResultScenesBondReinforcement = allResultScenesReinforcement;
                            Scene2D minMaxLegendConcrete = new Scene2D();
                            double minConcrete = 0d, maxConcrete = 0d;
                            // Concrete is drawn within a range from minus LimitPressureValue up to
                            // double.MaxValue; the min and max refs receive the extremes found.
                            DRResult2DPresenter.DrawSaTStress2(allResultScenesConcreteSce, saTType, model2D, result, modelMatrix, actualIncrementIndex, -checkSetupData.LimitPressureValue, double.MaxValue, checkSetupData.StrutAndTieConcreteScale, !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref minMaxLegendConcrete, ref minConcrete, ref maxConcrete);

                            Scene2D minMaxLegendReinforcement = new Scene2D();
                            bool drawBondOverTheLimits = checkSetupData.DrawBondStressAboveLimit;
                            bool drawReinforcementOverTheLimits = checkSetupData.DrawReinfStressAboveYeild;
                            double minReinforcement = 0d, maxReinforcement = 0d;
                            // Reinforcement has no lower bound and an upper bound of
                            // LimitTensionValue. The two setup flags decide whether bond above its
                            // limit and steel above yield are highlighted. Tendons use the same
                            // limits and scale.
                            DRResult1DPresenter.DrawSaTStress2(allResultScenesReinforcementSce, model2D, result, modelMatrix, actualIncrementIndex, double.NegativeInfinity, checkSetupData.LimitTensionValue, true, drawBondOverTheLimits, drawReinforcementOverTheLimits, checkSetupData.StrutAndTieReinforcementScale, !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref minMaxLegendReinforcement, ref minReinforcement, ref maxReinforcement);

                            Scene2D minMaxLegendTendon = new Scene2D();
                            double minTendon = 0d, maxTendon = 0d;
                            DRResult1DPresenter.DrawSaTStress2(allResultScenesTendonSce, model2D, result, modelMatrix, actualIncrementIndex, double.NegativeInfinity, checkSetupData.LimitTensionValue, true, drawBondOverTheLimits, drawReinforcementOverTheLimits, checkSetupData.StrutAndTieReinforcementScale, !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref minMaxLegendTendon, ref minTendon, ref maxTendon);

                            CheckValueConverter unitConverter = new CheckValueConverter();

                            IList<Scene2D> sceneSkladanaLegend = new List<Scene2D>();
                            double textHeightLegend = -0.004;
                            bool boldText = true;
                            int overflow = 10;
                            // The unit text is built by converting the value 1 with the "signOnly"
                            // parameter and is wrapped in square brackets.
                            string unitFor1kN = String.Format("[{0}]", unitConverter.Convert(1d, typeof(string), "signOnly", null));
                            // Two red-blue scales: -1 to 0 for the concrete stress ratio and 0 to
                            // 1 for the steel stress ratio.
                            sceneSkladanaLegend.Add(LegendPresenter2D.DrawRedBlueLegend(-1d, 0d, unitConverter, "σc / σc,lim", unitFor1kN, true, textHeightLegend, overflow, boldText));
                            sceneSkladanaLegend.Add(LegendPresenter2D.DrawRedBlueLegend(0d, 1d, unitConverter, "σs / σs,lim", unitFor1kN, true, textHeightLegend, overflow, boldText));
                            if (checkSetupData.DrawBondStressAboveLimit)
                            {
                                // The bond legend is a single band from 0.95 to 1 in the bond
                                // colour, shown only when bond above the limit is drawn.
                                List<Isoband> valuesHliada = new List<Isoband>(new Isoband[] { new Isoband(0) { Color = DRResult1DPresenter.GetBondTauBColor(), MaxValue = 1d, MinValue = 0.95d, Inx = 0 } });
                                sceneSkladanaLegend.Add(LegendPresenter2D.DrawUserLegend(valuesHliada, unitConverter, "τb / fbd", unitFor1kN, textHeightLegend, boldText));
                            }

                            sceneLegend = new Scene2D();
                            // The legend parts are stacked vertically at the origin with a fixed
                            // gap.
                            sceneLegend.AddBlockInsertStack(sceneSkladanaLegend, 0d, new Point(), -0.003, Scene2D.BlockInsertStack.Orientation.Vertical);
                            // Draws the model itself into the combined scene on top of the stress
                            // colours.
                            DrawModelInResultScene(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, interpolationStateScene, 1d, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, true, true);
                            if (checkSetupData.ResultLabelExtreme != CheckSetupData.ResultLabelExtremeType.NoLabel)
                            {
                                // The concrete extreme is sought by STRAIN_RATIO1 over Wall2D
                                // parts only. The reinforcement and tendon extremes are chosen by
                                // tension criterion but labelled as STRESS, and the bond extreme
                                // is chosen by BOND_RATIO but labelled as BOND_STRESS.
                                MinMaxValue2D valMM = DROveralResultPresenter.GetMaxCriteriaConrete(model2D.Member.Parts.OfType<Wall2D>().ToList(), result, actualIncrementIndex, Element2DValue.STRAIN_RATIO1, true);

                                string txtLabel = String.Format("{0} {1}", Resources.ValuePresentedFor, GetElement2DValueName(Element2DValue.STRAIN_RATIO1));
                                AddLabelExtremeConcrete(interpolationStateScene, modelMatrix, result, valMM, Element2DValue.STRAIN_RATIO1, txtLabel, Colors.Black, checkSetupData.LabelExtremeTextHeight, checkSetupData.SelectedTable);

                                var reinf = model2D.Member.AllReinforcements.ToList();
                                MinMaxValue1D valMMDD = DROveralResultPresenter.GetMaxCriteriaReinforcement(reinf, result, actualIncrementIndex, Element1DValue.CRITERION_TENSION, true);
                                txtLabel = String.Format("{0} {1}", Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.STRESS));
                                AddLabelExtremeReinforcement(interpolationStateScene, modelMatrix, result, valMMDD, Element1DValue.STRESS, txtLabel, Colors.Black, checkSetupData.LabelExtremeTextHeight);

                                valMMDD = DROveralResultPresenter.GetMaxCriteriaReinforcement(reinf, result, actualIncrementIndex, Element1DValue.BOND_RATIO, true);
                                txtLabel = String.Format("{0} {1}", Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.BOND_STRESS));
                                AddLabelExtremeReinforcement(interpolationStateScene, modelMatrix, result, valMMDD, Element1DValue.BOND_STRESS, txtLabel, Colors.Black, checkSetupData.LabelExtremeTextHeight);

                                var tendon = model2D.Member.AllTendons.ToList();
                                MinMaxTendonValue1D valMMTendon = DROveralResultPresenter.GetMaxCriteriaTendon(tendon, result, actualIncrementIndex, Element1DValue.CRITERION_TENSION, true);
                                txtLabel = String.Format("{0} {1}", Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.STRESS));
                                AddLabelExtremeTendon(interpolationStateScene, modelMatrix, result, valMMTendon, Element1DValue.STRESS, txtLabel, Colors.Black, checkSetupData.LabelExtremeTextHeight);
                            }

                            // Marks the point stored in the drawing setup, mapped through the same
                            // model matrix as the results.
                            if (dRDDrawingSetup.DrawMarkSelectedPoint)
                            {
                                Point pointClick = new Point(dRDDrawingSetup.MarkSelectedPointCoordinatesX, dRDDrawingSetup.MarkSelectedPointCoordinatesY);
                                DRResult2DPresenter.DrawPositionPoint(interpolationStateScene, pointClick, modelMatrix);
                            }
                            return interpolationStateScene;
                        }
                    // Same reaction scene as in CheckResultsSceneSummary; the legend stays null.
                    case SummaryResultType.ReactionLoadsSummary:
                        return GetResultSceneReaction(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, false);
                }
                // Any other summary type throws.
                throw new NotImplementedException();
            }
            else
            {
                // Without a result, a not-calculated scene is drawn with the same vertical scale,
                // and the legend stays null.
                return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
            }
        }
    }
}
