/*
 * Turns the model's nonconformities into numbered entries for the check results display, and
 * chooses the calc cases and the result scene to show. SetModelNonconformities filters
 * DRDesignModel2D.Nonconformities by the active task in setup.ActualTaskID. It then fills
 * checkData.ModelNonconformity with NonconformityResData entries, using GetNoncItemName for item
 * labels and PresentNonconformityInTable for the table flag. GetCalcCase and GetCalcCases read
 * GetCalcCasesInModel and return one case or a subset ordered by id. CheckResultsScene sets the
 * legend and per-material result scene fields to null, then hands off to a scene builder chosen by
 * setupData.SelectedTable, which writes the legend back into myLegendScene through an out
 * argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using CI.Geometry2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.LegacyAdapter2D;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using System.Windows.Controls;
using DRDModeler.DRDExportGeometry;
using DRDModeler;
using DRDModeler.Models;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region Non-conformity

        /// <summary>
        /// For drawing in UI.
        /// Set nonconformities as checkData.ModelNonconformity
        /// on base of setup.ActualTaskID.
        /// If groupByItem is true, nonconformities is grouped with same noncformity (more occurence can be only once in the list)
        /// </summary>
        /// <param name="setup"></param>
        private void SetModelNonconformities(CheckResultsData checkData, 
                                             CheckSetupData setup, bool groupByItem)
        {
            // Running counter used both as the dictionary key and as the entry Id; it is
            // pre-incremented, so the first entry gets 1, and the grouped and ungrouped paths
            // share it.
            int indexMN = 0;
            // Without a model or a nonconformity container nothing is added and checkData is left
            // as it was.
            if (DRDesignModel2D != null && DRDesignModel2D.Nonconformities != null)
            {
                IEnumerable<DRModel2DNonConformity> nonconformitiesToShow = null;
                // Each task keeps the nonconformities whose data object belongs to that task plus
                // every Error-severity one whatever its object; the check task keeps only Errors.
                // Any other task id leaves nonconformitiesToShow null, so nothing is added.
                switch ((TaskIdent)setup.ActualTaskID)
                {
                    case TaskIdent.mDRDReinfor:
                        // Besides reinforcement and tendon objects, this keeps issues whose
                        // Purpose GUID equals the GUID of the
                        // IssueFixingDeviceWithoutReinforcement type; CompareTo returning 0 means
                        // the GUIDs are equal.
                        nonconformitiesToShow = DRDesignModel2D.Nonconformities.Nonconformities.Where(o =>
                        (o.DataObject is Reinforcement2D || o.DataObject is Tendon2D ||
                        o.NonConformity.Purpose.CompareTo(typeof(SyneLin.DRDesign.Nonconformity.Issues.IssueFixingDeviceWithoutReinforcement).GUID) == 0) ||
                        o.NonConformity.Severity == GALVENO.Services.NonConformity.NonConformitySeverity.Error);
                        break;
                    case TaskIdent.mDRDLoads:
                        nonconformitiesToShow = DRDesignModel2D.Nonconformities.Nonconformities.Where(o => 
                        o.DataObject is LoadImpulse2D || o.DataObject is DRCalcCase ||
                        o.NonConformity.Severity == GALVENO.Services.NonConformity.NonConformitySeverity.Error);
                        break;
                    case TaskIdent.mDRDGeometry:
                        nonconformitiesToShow = DRDesignModel2D.Nonconformities.Nonconformities.Where(o =>
                        o.DataObject is MemberPart2D || o.DataObject is Support2D || o.DataObject is Hanging || o.DataObject is FixingDevicePoint2D || o.DataObject is PartiallyLoadedArea2D||
                        o.NonConformity.Severity == GALVENO.Services.NonConformity.NonConformitySeverity.Error);
                        break;
                    case TaskIdent.mDRDCheck:
                        nonconformitiesToShow = DRDesignModel2D.Nonconformities.Nonconformities.Where(n => n.NonConformity.Severity == GALVENO.Services.NonConformity.NonConformitySeverity.Error);
                        break;
                }
                // The Where query is lazy, so Any, GroupBy and the loops below each run the filter
                // again over the model's current collection.
                if (nonconformitiesToShow != null)
                {
                    if (nonconformitiesToShow.Any())
                    {
                        if (groupByItem)
                        {
                            // Nonconformities that map to the same issue through GetIssue become
                            // one group and later one entry. For example, three rebars sharing one
                            // issue give a single entry with three item names instead of three
                            // entries.
                            IEnumerable<IGrouping<GALVENO.Services.NonConformity.INonConformityIssue, DRModel2DNonConformity>> noncGroups = nonconformitiesToShow.GroupBy(
                                g => DRDesignModel2D.Nonconformities.GetIssue(g));
                            if (noncGroups != null)
                            {
                                if (noncGroups.Any())
                                {
                                    foreach (IGrouping<GALVENO.Services.NonConformity.INonConformityIssue, DRModel2DNonConformity> noncGroup in noncGroups)
                                    {
                                        // A GroupBy group is never empty, so this is the group's
                                        // first member; its issue supplies the description and
                                        // severity for the whole group.
                                        DRModel2DNonConformity mn = noncGroup.FirstOrDefault();
                                        if (mn != null)
                                        {
                                            List<string> itemsName = new List<string>();
                                            foreach (DRModel2DNonConformity mn2 in noncGroup)
                                            {
                                                string itemNm = GetNoncItemName(mn2.DataObject);
                                                // Null or empty names are skipped, so ItemNames can
                                                // be shorter than the group or even empty.
                                                if (!string.IsNullOrEmpty(itemNm))
                                                {
                                                    itemsName.Add(itemNm);
                                                }
                                            }
                                            NonconformityResData mnd = new NonconformityResData();
                                            GALVENO.Services.NonConformity.INonConformityIssue nonc = DRDesignModel2D.Nonconformities.GetIssue(mn);
                                            mnd.Description = nonc.Description;
                                            mnd.Severity = (int)nonc.Severity;
                                            mnd.ItemNames = itemsName;
                                            mnd.PresentInNoncTable = this.PresentNonconformityInTable(nonc);
                                            mnd.Id = ++indexMN;
                                            checkData.ModelNonconformity.Add(indexMN, mnd);
                                        }
                                    }
                                    // Returning here keeps the ungrouped loop below from adding
                                    // the same nonconformities a second time; only when grouping
                                    // is off does control reach that loop.
                                    return;
                                }
                            }
                        }
                        //takes all issues and does not group them
                        foreach (DRModel2DNonConformity mn in nonconformitiesToShow)
                        {
                            NonconformityResData mnd = new NonconformityResData();
                            GALVENO.Services.NonConformity.INonConformityIssue nonc = DRDesignModel2D.Nonconformities.GetIssue(mn);
                            mnd.Description = nonc.Description;
                            mnd.Severity = (int)nonc.Severity;
                            // In the ungrouped path each entry carries exactly one name, and
                            // unlike the grouped path an empty name is not filtered out.
                            mnd.ItemNames = new List<string>(new string[] { GetNoncItemName(mn.DataObject) });
                            mnd.PresentInNoncTable = this.PresentNonconformityInTable(nonc);
                            // Id and dictionary key stay equal, so entries are numbered 1, 2, 3
                            // and so on in the order the filter yields them.
                            mnd.Id = ++indexMN;
                            checkData.ModelNonconformity.Add(indexMN, mnd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns load impulse name with load case name. If not found only object name.
        /// </summary>
        /// <param name="noncObject"></param>
        /// <returns></returns>
        private string GetNoncItemName(Model2DBase noncObject)
        {
            // For a load impulse the owning case is looked up in DRDesignModel2D.Cases by
            // OwnerDRCalcCaseId. An impulse named "F1" in a case named "LC2" gives "F1 (LC2)"; if
            // no case matches, only "F1" is returned.
            if (noncObject is LoadImpulse2D)
            {
                DRCalcCase lc = DRDesignModel2D.Cases.FirstOrDefault(c => c.Id == ((LoadImpulse2D)noncObject).OwnerDRCalcCaseId);
                if (lc != null)
                    return string.Format("{0} ({1})", noncObject.Name, lc.Name);
                else
                    return noncObject.Name;
            }
            else
            {
                return noncObject.Name;
            }
        }


        /// <summary>
        /// Returns if nonconformity will be presented in nonconformity table.
        /// Now are shown all.
        /// </summary>
        /// <param name="nonc"></param>
        /// <returns></returns>
        private bool PresentNonconformityInTable(GALVENO.Services.NonConformity.INonConformityIssue nonc)
        {
            Type nt = nonc.GetType();
                // The result does not depend on the issue, so every NonconformityResData built
                // above gets PresentInNoncTable set to true.
                return true;
        }


        #endregion Non-conformity


        /// <summary>
        /// Returns calc case for actual id load case
        /// </summary>
        /// <param name="actualIdLoadCase"></param>
        /// <returns></returns>
        private DRCalcCase GetCalcCase(int actualIdLoadCase)
        {
            // Returns null both when the model has no case map and when the id is not in it, so
            // callers cannot tell these apart.
            IDictionary<int, DRCalcCase> casesNow = GetCalcCasesInModel();
            if (casesNow == null)
                return null;
            DRCalcCase cc;
            if (casesNow.TryGetValue(actualIdLoadCase, out cc))
                return cc;
            else
                return null;
        }

        /// <summary>
        /// For reactions:
        /// GetCalcCasesInModel and delete calc cases with not defined reactions.
        /// </summary>
        /// <param name="setup"></param>
        /// <returns></returns>
        private IDictionary<int, DRCalcCase> GetCalcCases(CheckSetupData setup)
        {
            IDictionary<int, DRCalcCase> casesNow = GetCalcCasesInModel();
            if (casesNow == null)
                return null;
            IDictionary<int, DRCalcCase> retCases = new Dictionary<int, DRCalcCase>();
            // A null setup or the All selection returns every case; otherwise only the case with
            // ActualIdLoadCase is returned, or an empty dictionary if that id is missing.
            if (setup == null || setup.CurrentExtremCaseItemData == CalcCaseSetupItemData.All)
            {
                // Copying through a SortedDictionary makes the inserts into retCases happen in
                // ascending id order; for example, ids 5, 1, 3 are added as 1, 3, 5.
                SortedDictionary<int, DRCalcCase> sortedCases = new SortedDictionary<int, DRCalcCase>();
                foreach (KeyValuePair<int, DRCalcCase> idCalc in casesNow)
                {
                    sortedCases.Add(idCalc.Key, idCalc.Value);
                }
                foreach (KeyValuePair<int, DRCalcCase> idCalc in sortedCases)
                {
                    retCases.Add(idCalc.Key, idCalc.Value);
                }
            }
            else
            {
                DRCalcCase cc;
                if (casesNow.TryGetValue(setup.ActualIdLoadCase, out cc))
                {
                    retCases.Add(setup.ActualIdLoadCase, cc);
                }
            }
            // Null is returned only when the model has no case map; otherwise the dictionary may
            // be empty.
            return retCases;
        }

        /// <summary>
        /// Poskytovatel scén
        /// </summary>
        private ResultScenesRepository ResultSceneRepository
        {
            get
            {
                // Created on first access and reused for the life of this item.
                if (resultSceneRepository == null)
                    resultSceneRepository = new ResultScenesRepository();
                return resultSceneRepository;
            }
        }

        /// <summary>
        /// Z prostředí DRDesign vrací scénu pro požadovanou výsledkovou podobu
        /// </summary>
        /// <returns>scéna s požadovaným výsledkem</returns>
        public Scene2D CheckResultsScene(IDRModel2D model2D, CheckSetupData setupData,
             DRDDrawingSetup dRDDrawingSetup,
             PaletteSettingData paletteSetting, CheckResultsData checkResultsData)
        {
            // The legend and the per-material scene fields are set to null before dispatch, so no
            // scene from an earlier table stays behind; the chosen builder sets myLegendScene
            // again through its out argument.
            this.myLegendScene = null;
            this.allResultScenesConcrete = null;
            this.allResultScenesReinforcement = null;
            this.allResultScenesBondReinforcement = null;
            this.allResultScenesTendon = null;
            // Stays false throughout this method and is passed as false to the ULS strength,
            // concrete, stress limitation and concrete tensor builders.
            bool actualIdLoadCaseIsSelected = false;
            switch (setupData.SelectedTable)
            {
                case CheckSetupData.TypeTable.Summary:
                    return this.CheckResultsSceneSummary(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData,
                                                         false, out this.myLegendScene);
                case CheckSetupData.TypeTable.UlsStrength:
                    return this.GetResultSceneUlsStrength(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData,
                                                       actualIdLoadCaseIsSelected, out this.myLegendScene);
                case CheckSetupData.TypeTable.Concrete:
                    return this.GetResultSceneConcreteCheck(model2D, setupData, dRDDrawingSetup,
                          paletteSetting, actualIdLoadCaseIsSelected, out this.myLegendScene);
                case CheckSetupData.TypeTable.Reinforcement:
                    // The reinforcement builder takes its result type from the drawing setup
                    // rather than from checkResultsData.
                    return this.GetResultSceneReinforcementCheck(model2D, setupData, dRDDrawingSetup,
                        paletteSetting, dRDDrawingSetup.ReinforcementUlsResultType, out this.myLegendScene);
                case CheckSetupData.TypeTable.BondModel:
                    return this.GetResultSceneBondModelCheck(model2D, setupData, dRDDrawingSetup,
                    paletteSetting, checkResultsData, out this.myLegendScene);
                case CheckSetupData.TypeTable.Reaction:
                    // No legend is passed out for reactions, so myLegendScene stays null after the
                    // reset above.
                    return this.GetResultSceneReaction(model2D, setupData, dRDDrawingSetup, paletteSetting, false);
                case CheckSetupData.TypeTable.UlsDeflection:
                    {
                        return this.GetSceneDeflection(model2D, setupData,
                             dRDDrawingSetup, paletteSetting, out this.myLegendScene);
                    }
                case CheckSetupData.TypeTable.CrackWidth:
                    return this.GetResultSceneCrackWidthCheck(model2D, setupData,
                         dRDDrawingSetup, paletteSetting, checkResultsData, out this.myLegendScene);
                case CheckSetupData.TypeTable.StressLimitation:
                    return this.GetResultSceneStressLimitation(model2D, setupData, dRDDrawingSetup,
                          paletteSetting, checkResultsData, actualIdLoadCaseIsSelected, out this.myLegendScene);
                case CheckSetupData.TypeTable.CheckDeflection:
                    return this.GetResultSceneCheckDeflection(model2D, setupData, dRDDrawingSetup,
                     paletteSetting, checkResultsData, out this.myLegendScene);
                case CheckSetupData.TypeTable.Auxiliary:
                    // The concrete tensor auxiliary view reuses the concrete check scene builder;
                    // every other auxiliary result type goes to GetAuxiliaryScene.
                    if (dRDDrawingSetup.AuxiliaryResultType == AuxiliaryResultType.TensorConcrete)
                                return this.GetResultSceneConcreteCheck(model2D, setupData, dRDDrawingSetup,
                                     paletteSetting, actualIdLoadCaseIsSelected, out this.myLegendScene);
                            else
                                return this.GetAuxiliaryScene(model2D, setupData, dRDDrawingSetup,
                                                               paletteSetting, checkResultsData, out this.myLegendScene);
                default:
                    // Any table type without a case here throws, so a new TypeTable value needs
                    // its own branch.
                    throw new NotImplementedException("CheckResultsScene");
            }
        }
    }
}
