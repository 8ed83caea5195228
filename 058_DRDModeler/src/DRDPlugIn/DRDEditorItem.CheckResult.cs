/*
 * Builds the detail drawings shown for one selected reinforcement or tendon in the check results.
 * A repository supplies the result scenes for the selected table. A summary helper picks the
 * scenes that belong to the selected UniqueId, merges them into one scene and puts a name header
 * above it. The detail methods can then overlay the member drawing and extreme-value labels. As a
 * side effect they store the legend of the chosen scene in myLegendScene, which
 * CheckResultsLegendScene returns later, so the legend reflects the most recent detail call that
 * found one.
 */
using CI.Geometry3D;
using CI.SceneDrw2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignDRModel2DClearSript;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Returns the merged detail scene with its header as Item1 and the matching legend as
        /// Item2. If nothing matches it returns an empty scene and a null legend, and callers test
        /// for this with Item1.IsEmpty.
        /// </summary>
        private Tuple<CI.SceneDrw2D.Scene2D, CI.SceneDrw2D.Scene2D> CheckResultsDetailSceneSummaryReinfocement(IDRModel2D model2D,
            int reinfUniqueId, IDictionary<CI.SceneDrw2D.Scene2D, ReinforcementScene> scenesReinforcement)
        {
            // The first entry in the dictionary's enumeration order is left out, and only the
            // later entries are searched as detail scenes. A null or empty dictionary gives null
            // here, which skips the whole lookup.
            var previuosScenesReinforcement = scenesReinforcement != null && scenesReinforcement.Count > 0 ? scenesReinforcement.Skip(1) : null;
            // Several reinforcement objects can share one UniqueId, so every one of them is
            // collected, not just the first.
            var selReinf = model2D.Member.AllReinforcements.Where(r => r.UniqueId == reinfUniqueId)
                .ToList();
            // An empty selection, or a dictionary with only one entry, falls through to the empty
            // result at the end.
            if (selReinf != null && selReinf.Count > 0 && previuosScenesReinforcement != null && previuosScenesReinforcement.Any())
            {
                // Takes the last scene whose selected reinforcement is one of the collected
                // objects and which has at least one selected criterion. Its legend becomes Item2.
                var lastSelReinScene = previuosScenesReinforcement.LastOrDefault(r => r.Value.SelectedCriteria != null && r.Value.SelectedCriteria.Count > 0
                                                                                    && r.Value.SelectedReinforcement != null
                                                                                    && selReinf.Contains(r.Value.SelectedReinforcement));
                // LastOrDefault on a dictionary yields a default KeyValuePair when nothing
                // matches, so a null Key means no scene was found.
                if(lastSelReinScene.Key != null)
                {
                    var summaryScene = lastSelReinScene.Key;
                    var legendScene = lastSelReinScene.Value.Legend;
                    var firstSelReinf = selReinf.FirstOrDefault();
                    // Gathers every reinforcement of the same runtime type as the first selected
                    // object. Because that object comes from the same AllReinforcements list, the
                    // list holds at least that object.
                    var reinPresentedSameType = model2D.Member.AllReinforcements.Where(r => r.GetType() == firstSelReinf.GetType()).ToList();
                    if (reinPresentedSameType != null && reinPresentedSameType.Count > 0) // this condition is due to assygning cross-section which is only on some part of splines and not all (for UniqueId there are morer splines in model)
                    {
                        // Replaces the found scene with a fresh container, so the result combines
                        // every matching detail scene instead of only the last one.
                        summaryScene = new CI.SceneDrw2D.Scene2D();
                        // A scene is kept when the type of its first criteria key equals the type
                        // of the first selected object, and its selected reinforcement is of that
                        // same type.
                        foreach (var reinAllDetail in previuosScenesReinforcement.Where(r => r.Value.SelectedCriteria != null && r.Value.SelectedCriteria.Count > 0 &&
                                (r.Value.SelectedCriteria.Keys.FirstOrDefault()?.GetType() == selReinf.FirstOrDefault()?.GetType() && reinPresentedSameType.Contains(r.Value.SelectedReinforcement))
                        ))
                        {
                            // Each kept scene is inserted as a block at the origin with scale 1
                            // and rotation 0, so the parts overlap at their own coordinates.
                            summaryScene.AddBlockInsert(reinAllDetail.Key, 1.0, 0.0, new Point(), "", null);

                        }
                    }
                    // The model object's name is the default header. It is used unchanged when
                    // DataWs is null or holds no entry with this UniqueId.
                    string headerString = selReinf.FirstOrDefault().Name;
                    if (this.DataWs != null)
                    {
                        // Hanging objects are looked up in DataWs.Geometry, and all other kinds in
                        // DataWs.Reinforcements.
                        if (selReinf.FirstOrDefault() is Hanging)
                        {
                            // FirstOrDefault on a dictionary returns a default pair with a null
                            // Value when nothing matches, which is why the next line tests Value.
                            var reinResult = this.DataWs.Geometry.FirstOrDefault(x => x.Value?.UniqueId == reinfUniqueId);//data json
                            headerString = reinResult.Value != null ? reinResult.Value.Name : headerString;
                        }
                        else
                        {
                            var reinResult = this.DataWs.Reinforcements.FirstOrDefault(x => x.Value?.UniqueId == reinfUniqueId);//data json
                            headerString = reinResult.Value != null ? reinResult.Value.Name : headerString;
                        }
                    }
                    // A header is added only when the name is not empty. Otherwise the merged
                    // scene is returned as it is, together with the legend of the last matching
                    // scene.
                    return Tuple.Create(!string.IsNullOrEmpty(headerString) ? this.AddHeaderToScene(summaryScene, -0.0035, string.Format("{0}: {1}", Properties.Resources.ResultsPresentedFor, headerString)) : summaryScene, legendScene);
                }
            }
            // Empty scene with a null legend, the result that means "no detail" to
            // CheckResultDetailSceneTendon and CheckResultDetailSceneReinforcement.
            return Tuple.Create(new CI.SceneDrw2D.Scene2D(), (CI.SceneDrw2D.Scene2D)null);
        }

        /// <summary>
        /// Returns null when no detail scene matches selReinfUniqueId. Otherwise it returns the
        /// merged summary, optionally with the tendon drawing and extreme-value labels added into
        /// it, and it may update myLegendScene.
        /// </summary>
        private CI.SceneDrw2D.Scene2D CheckResultDetailSceneTendon(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            IList<Tuple<int, bool>> element1DValues, CombinationType combiType, int selReinfUniqueId, bool drawReinforcement, bool addMinMaxInHeader, BaseCheckResData checkResultData,
            Func<CI.SceneDrw2D.Scene2D, Matrix, IDRDResultNonLinear, IList<ITendon2D>, int, int, int, bool, bool, BaseCheckResData, double, bool> addLabelExtremeFuncs, Func<DRDDrawingSetup, int> getElement1DValueFunc)
        {
            // Scenes come from the repository for the currently selected table, and this
            // dictionary is also used below to count them.
            var tendonScenes = this.ResultSceneRepository.GetAllScenesTendon(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);
            var detailSummaryScene = this.CheckResultsDetailSceneSummaryTendon(model2D, selReinfUniqueId, tendonScenes);
            // An empty Item1 is the summary's "nothing found" result, so the caller gets null and
            // myLegendScene keeps its earlier value.
            if (detailSummaryScene.Item1.IsEmpty)
            {
                return null;
            }

            // The stored legend is only replaced when the chosen scene has one, so a null legend
            // here leaves the previous legend visible.
            if (detailSummaryScene.Item2 != null)
            {
                myLegendScene = detailSummaryScene.Item2;
            }

            var detailBySet = detailSummaryScene.Item1;
            // Draws the member with this UniqueId into the same scene that gets the labels.
            if (drawReinforcement)
            {
                this.PresentReinforcemetByReinfUniqueId(model2D, detailBySet, dRDDrawingSetup, paletteSetting, selReinfUniqueId, true);
            }

            bool checkResLabelIsExtreme = false;
            // For the bond model table, extreme labels are turned off when the result type is
            // EndsN, even if a label mode is set. For other tables only the ResultLabelExtreme
            // setting decides.
            if (checkSetupData.SelectedTable == CheckSetupData.TypeTable.BondModel)
            {
                checkResLabelIsExtreme = checkSetupData.ResultLabelExtreme != ResultLabelExtreme.None && (dRDDrawingSetup.BondModelResultType != BondModelResultType.EndsN);
            }
            else
            {
                checkResLabelIsExtreme = checkSetupData.ResultLabelExtreme != ResultLabelExtreme.None;
            }

            if (checkResLabelIsExtreme) //labels around extreme location
            {
                // Without a result, or with a result that has no data, the scene is returned
                // without labels.
                var result = this.GetDRDResultForDrawing(model2D, checkSetupData, combiType);
                if (result != null && result.HasResult)
                {
                    var exceededZMatrix = new Matrix();
                    // Labels are positioned through a matrix that leaves x unchanged and
                    // multiplies y by ExceededScaleZ. For example, a factor of 2 moves a point at
                    // y = 0.5 to y = 1.0, matching the scaled drawing of exceeded values.
                    exceededZMatrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                    // Picks which load increment of the nonlinear result the labels read, based on
                    // the increment settings, the table and the solver method.
                    int actIncrementIndex = CheckDispatcher.GetActualIncrementIndex(result, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, checkSetupData.SLSModelType, checkSetupData.SelectedTable, this.DRDesignSetup.SolverCalculationMethod);
                    var selReinfId = model2D.Member.AllTendons.FirstOrDefault(r => r.UniqueId == selReinfUniqueId);
                    // All tendons sharing the UniqueId are collected, because one UniqueId can
                    // cover several tendon objects.
                    List<ITendon2D> selReinfIds = selReinfId != null ? model2D.Member.AllTendons.Where(r => r.UniqueId == selReinfId.UniqueId).ToList() : null;
                    // Requiring more than one scene matches the summary, which leaves out the
                    // first entry. With one scene or none no detail exists, so no labels are
                    // drawn.
                    if (selReinfIds != null && selReinfIds.Count > 0 && tendonScenes != null && tendonScenes.Count > 1)
                    {
                        // The same value is passed twice to the label callback. It is 0 when no
                        // selector function is given.
                        int typeLabelValue = getElement1DValueFunc != null ? getElement1DValueFunc(dRDDrawingSetup) : 0;
                        if (addLabelExtremeFuncs != null)
                        {
                            // In single-bar mode the callback runs once per tendon with a one-item
                            // list and null check data. Otherwise it runs once for all tendons and
                            // receives checkResultData.
                            if (dRDDrawingSetup.ReinforcementExtremeLabelSingleBar)
                            {
                                foreach (var selReinfI in selReinfIds)
                                {
                                     addLabelExtremeFuncs(detailBySet, exceededZMatrix, result, new List<ITendon2D>() { selReinfI },
                                        actIncrementIndex, typeLabelValue, typeLabelValue, true, true, null, checkSetupData.LabelExtremeTextHeight);
                                }
                            }
                            else
                            {
                                addLabelExtremeFuncs(detailBySet, exceededZMatrix, result, selReinfIds, actIncrementIndex, typeLabelValue, typeLabelValue,
                                                true, true, checkResultData, checkSetupData.LabelExtremeTextHeight);
                            }
                        }

                        // The extra label is added only when the list is not empty and no entry is
                        // StressStrain. One StressStrain entry anywhere in the list suppresses it.
                        if (element1DValues != null && element1DValues.Count > 0 && !element1DValues.Any(e => e.Item1 == ((int)Element1DValue.StressStrain)))
                        {
                            // Only the first entry's value and polarity (the bool, used as max
                            // versus min in the header) decide which tendon location holds the
                            // extreme.
                            var elementValue = (Element1DValue)element1DValues.FirstOrDefault().Item1;
                            var polarityValue = element1DValues.FirstOrDefault().Item2;

                            var maxCriteriaTendon = DROveralResultPresenter.GetMaxCriteriaTendon(selReinfIds, result, actIncrementIndex, elementValue, polarityValue);
                            var selElementName = string.Empty;
                            // Joins the names into one text. The first name never gets a suffix.
                            // With addMinMaxInHeader and entries (A, max), (B, min), (C, max), the
                            // text is "A, B(min), C(max)"; without it, the text is "A, B, C".
                            foreach (var element1DValue in element1DValues)
                            {
                                string elementName = GetElement1DValueName((Element1DValue)element1DValue.Item1);
                                if (addMinMaxInHeader)
                                {
                                    selElementName = string.IsNullOrEmpty(selElementName) ? elementName : $"{selElementName}, {elementName}({(element1DValue.Item2 ? "max" : "min")})";
                                }
                                else
                                {
                                    selElementName = string.IsNullOrEmpty(selElementName) ? elementName : $"{selElementName}, {elementName}";
                                }
                            }
                            // The selector's value is cast to Element1DValue and passed as the
                            // quantity for the extra label.
                            int selectedPlane = getElement1DValueFunc(dRDDrawingSetup);
                            var labelString = string.Format("{0} {1}", Properties.Resources.ValuePresentedForSelected, selElementName);
                            // Draws the combined label in dark orange at the location chosen by
                            // GetMaxCriteriaTendon, using the height set in the check setup.
                            this.AddLabelExtremeTendon(detailBySet, exceededZMatrix, result, maxCriteriaTendon, (Element1DValue)selectedPlane, labelString, Colors.DarkOrange, checkSetupData.LabelExtremeTextHeight);
                        }
                    }
                }
            }

            return detailBySet;
        }

        /// <summary>
        /// Reinforcement version of CheckResultDetailSceneTendon, taking the same steps in the same
        /// order. It returns null when no detail scene matches, updates myLegendScene only with a
        /// legend that is not null, and adds labels only when extreme labels are on and a result
        /// exists.
        /// </summary>
        private CI.SceneDrw2D.Scene2D CheckResultDetailSceneReinforcement(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, 
            IList<Tuple<int, bool>> element1DValues, CombinationType combiType, int selReinfUniqueId, bool drawReinforcement, bool addMinMaxInHeader, BaseCheckResData checkResultData, 
            Func<CI.SceneDrw2D.Scene2D, Matrix, IDRDResultNonLinear, IList<IReinforcement2D>, int, int, int, bool, bool, BaseCheckResData, double, bool> addLabelExtremeFuncs, Func<DRDDrawingSetup, int> getElement1DValueFunc)
        {
            // These scenes come from the reinforcement part of the repository, and their count
            // controls whether labels are drawn further down.
            var reinforcementScenes = this.ResultSceneRepository.GetAllScenesReinforcement(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);
            var detailSummaryScene = this.CheckResultsDetailSceneSummaryReinfocement(model2D, selReinfUniqueId, reinforcementScenes);
            if (detailSummaryScene.Item1.IsEmpty)
            {
                return null;
            }

            // Only a legend that is not null replaces the stored one, so CheckResultsLegendScene
            // can still return a legend from an earlier call.
            if (detailSummaryScene.Item2 != null)
            {
                myLegendScene = detailSummaryScene.Item2;
            }

            var detailBySet = detailSummaryScene.Item1;
            if (drawReinforcement)
            {
                this.PresentReinforcemetByReinfUniqueId(model2D, detailBySet, dRDDrawingSetup, paletteSetting, selReinfUniqueId, true);
            }

            // Same rule as the tendon variant: for the bond model, the EndsN result type switches
            // extreme labels off.
            bool checkResLabelIsExtreme = false;
            if (checkSetupData.SelectedTable == CheckSetupData.TypeTable.BondModel)
            {
                checkResLabelIsExtreme = checkSetupData.ResultLabelExtreme != ResultLabelExtreme.None && (dRDDrawingSetup.BondModelResultType != BondModelResultType.EndsN);
            }
            else
            {
                checkResLabelIsExtreme = checkSetupData.ResultLabelExtreme != ResultLabelExtreme.None;
            }

            if (checkResLabelIsExtreme) //labels around extreme location
            {
                var result = this.GetDRDResultForDrawing(model2D, checkSetupData, combiType);
                if (result != null && result.HasResult)
                {
                    var exceededZMatrix = new Matrix();
                    exceededZMatrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                    int actIncrementIndex = CheckDispatcher.GetActualIncrementIndex(result, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, checkSetupData.SLSModelType, checkSetupData.SelectedTable, this.DRDesignSetup.SolverCalculationMethod);
                    var selReinfId = model2D.Member.AllReinforcements.FirstOrDefault(r => r.UniqueId == selReinfUniqueId);
                    List<IReinforcement2D> selReinfIds = selReinfId != null ? model2D.Member.AllReinforcements.Where(r => r.UniqueId == selReinfId.UniqueId).ToList() : null;
                    // More than one scene is needed because the summary ignores the first entry.
                    // All reinforcement objects with the selected UniqueId are labelled.
                    if (selReinfIds != null && selReinfIds.Count > 0 && reinforcementScenes != null && reinforcementScenes.Count > 1)
                    {
                        int typeLabelValue = getElement1DValueFunc != null ? getElement1DValueFunc(dRDDrawingSetup) : 0;
                        if (addLabelExtremeFuncs != null)
                        {
                            // Single-bar mode labels each bar on its own and passes null check
                            // data. The grouped call receives checkResultData.
                            if (dRDDrawingSetup.ReinforcementExtremeLabelSingleBar)
                            {
                                foreach (var selReinfI in selReinfIds)
                                {
                                    addLabelExtremeFuncs(detailBySet, exceededZMatrix, result, new List<IReinforcement2D>() { selReinfI },
                                        actIncrementIndex, typeLabelValue, typeLabelValue, true, true, null, checkSetupData.LabelExtremeTextHeight);
                                }
                            }
                            else
                            {
                                addLabelExtremeFuncs(detailBySet, exceededZMatrix, result, selReinfIds, actIncrementIndex, typeLabelValue, typeLabelValue, 
                                                true, true, checkResultData, checkSetupData.LabelExtremeTextHeight);
                            }
                        }

                        // Any StressStrain entry suppresses the extra label. Otherwise the first
                        // entry's value and polarity choose the governing reinforcement location.
                        if (element1DValues != null && element1DValues.Count > 0 && !element1DValues.Any(e => e.Item1 == ((int)Element1DValue.StressStrain)))
                        {
                            var elementValue = (Element1DValue)element1DValues.FirstOrDefault().Item1;
                            var polarityValue = element1DValues.FirstOrDefault().Item2;

                            var maxCriteriaReinforcement = DROveralResultPresenter.GetMaxCriteriaReinforcement(selReinfIds, result, actIncrementIndex, elementValue, polarityValue);
                            var selElementName = string.Empty;
                            foreach(var element1DValue in element1DValues)
                            {
                                string elementName = GetElement1DValueName((Element1DValue)element1DValue.Item1);
                                if (addMinMaxInHeader)
                                {
                                    selElementName = string.IsNullOrEmpty(selElementName) ? elementName : $"{selElementName}, {elementName}({(element1DValue.Item2 ? "max" : "min")})";
                                } else
                                {
                                    selElementName = string.IsNullOrEmpty(selElementName) ? elementName : $"{selElementName}, {elementName}";
                                }
                            }
                            // As in the tendon variant, the selector result becomes the
                            // Element1DValue shown by the extra dark orange label.
                            int selectedPlane = getElement1DValueFunc(dRDDrawingSetup);
                            var labelString = string.Format("{0} {1}", Properties.Resources.ValuePresentedForSelected, selElementName);
                            this.AddLabelExtremeReinforcement(detailBySet, exceededZMatrix, result, maxCriteriaReinforcement, (Element1DValue) selectedPlane, labelString, Colors.DarkOrange, checkSetupData.LabelExtremeTextHeight);
                        }
                    }
                }
            }

            // The scene returned is the summary object from the helper, with any reinforcement
            // drawing and labels added into it.
            return detailBySet;
        }

        /// <summary>
        /// Tendon version of CheckResultsDetailSceneSummaryReinfocement. It also leaves out the
        /// first scene, merges the matching later ones, adds a name header and returns the legend
        /// of the last match. If none matches it returns an empty scene and a null legend.
        /// </summary>
        private Tuple<CI.SceneDrw2D.Scene2D, CI.SceneDrw2D.Scene2D> CheckResultsDetailSceneSummaryTendon(IDRModel2D model2D,
            int reinfUniqueId, IDictionary<CI.SceneDrw2D.Scene2D, TendonScene> scenesTendon)
        {
            // A null or empty dictionary, or one with a single entry, leaves nothing to search,
            // and the method returns the empty result.
            var previuosScenesTendon = scenesTendon != null && scenesTendon.Count > 0 ? scenesTendon.Skip(1) : null;
            var selTend = model2D.Member.AllTendons.Where(r => r.UniqueId == reinfUniqueId).ToList();

            if (selTend != null && selTend.Count > 0 && previuosScenesTendon != null && previuosScenesTendon.Any())
            {
                // The match requires a non-empty criteria set and a selected tendon that is one of
                // the objects with this UniqueId. The last such entry supplies the legend.
                var lastSelReinScene = previuosScenesTendon.LastOrDefault(r => r.Value.SelectedCriteria != null && r.Value.SelectedCriteria.Count > 0
                                                                                && r.Value.SelectedTendon != null && selTend.Contains(r.Value.SelectedTendon));
                if (lastSelReinScene.Key != null)
                {
                    var summaryScene = lastSelReinScene.Key;
                    var legendScene = lastSelReinScene.Value.Legend;
                    var firstSelReinf = selTend.FirstOrDefault();
                    // The list holds at least the first selected tendon, since that tendon is
                    // taken from the same AllTendons list.
                    var reinPresentedSameType = model2D.Member.AllTendons.Where(r => r.GetType() == firstSelReinf.GetType()).ToList();
                    if (reinPresentedSameType != null && reinPresentedSameType.Count > 0) // this condition is due to assygning cross-section which is only on some part of splines and not all (for UniqueId there are morer splines in model)
                    {
                        summaryScene = new CI.SceneDrw2D.Scene2D();
                        // Only scenes whose first criteria key has the same runtime type as the
                        // first selected tendon, and whose selected tendon is of that type, are
                        // inserted into the new container at the origin.
                        foreach (var reinAllDetail in previuosScenesTendon.Where(r => r.Value.SelectedCriteria != null && r.Value.SelectedCriteria.Count > 0 &&
                                (r.Value.SelectedCriteria.Keys.FirstOrDefault()?.GetType() == selTend.FirstOrDefault()?.GetType() && reinPresentedSameType.Contains(r.Value.SelectedTendon))
                        ))
                        {
                            summaryScene.AddBlockInsert(reinAllDetail.Key, 1.0, 0.0, new Point(), "", null);

                        }
                    }
                    string headerString = selTend.FirstOrDefault().Name;
                    if (this.DataWs != null)
                    {
                        // The header name comes from DataWs.Geometry for Hanging objects and from
                        // DataWs.Reinforcements otherwise. The model name stays when no entry
                        // matches.
                        if (selTend.FirstOrDefault() is Hanging)
                        {
                            var tendResult = this.DataWs.Geometry.FirstOrDefault(x => x.Value?.UniqueId == reinfUniqueId);//data json
                            headerString = tendResult.Value != null ? tendResult.Value.Name : headerString;
                        }
                        else
                        {
                            var tendResult = this.DataWs.Reinforcements.FirstOrDefault(x => x.Value?.UniqueId == reinfUniqueId);//data json
                            headerString = tendResult.Value != null ? tendResult.Value.Name : headerString;
                        }
                    }
                    
                    // The header uses the resource prefix followed by the name and is added only
                    // when the name is not empty.
                    return Tuple.Create(!string.IsNullOrEmpty(headerString) ? this.AddHeaderToScene(summaryScene, -0.0035, string.Format("{0}: {1}", Properties.Resources.ResultsPresentedFor, headerString)) : summaryScene, legendScene);
                }
            }
            // An empty scene with a null legend tells the tendon detail method to return null.
            return Tuple.Create(new CI.SceneDrw2D.Scene2D(), (CI.SceneDrw2D.Scene2D)null);
        }

        /// <summary>
        /// Returns a new scene that stacks the given scene and a single text line. The input scene
        /// is placed as a block and is not changed.
        /// </summary>
        private CI.SceneDrw2D.Scene2D AddHeaderToScene(CI.SceneDrw2D.Scene2D scene, double textHeight, string header)
        {
            var headerTextScene = new CI.SceneDrw2D.Scene2D();
            // The text starts at the left edge of the scene's bounds with middle-left alignment,
            // so it lines up with the drawing's left side. It is placed at y = 0 and then moved by
            // the stack.
            headerTextScene.AddText(header, textHeight, new Point(scene.Bounds.Left, 0.0), 0.0, CI.SceneDrw2D.Scene2D.TextAlign.ML, null, null);
            var alignStack = new List<CI.SceneDrw2D.Scene2D> { scene, headerTextScene };
            var headerScene = new CI.SceneDrw2D.Scene2D();
            // Stacks the drawing and the header with Left2D orientation and a spacing of -0.003,
            // in list order: drawing first, header second.
            headerScene.AddBlockInsertStack(alignStack, 0.0, new Point(), -0.003, CI.SceneDrw2D.Scene2D.BlockInsertStack.Orientation.Left2D, null);
            return headerScene;
        }

        /// <summary>
        /// Returns the legend stored by the last detail call that found one. It is null until such
        /// a call has happened.
        /// </summary>
        public CI.SceneDrw2D.Scene2D CheckResultsLegendScene()
        {
            return this.myLegendScene;
        }
    }
}
