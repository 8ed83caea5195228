/*
 * Answers editor queries about load positions, combination rules and which calculation cases each
 * check table may offer, reading the 2D model in DRDesignModel2D and the load records in
 * myWsData.Loads. Combination rules are converted between stored load records and CombinationData
 * through the library data factory of myOwner. The case filters for check tables read the first
 * entries of each record's Data array and, for some tables, ask ExistResultForCombiType whether
 * check results of a combination type exist. That makes the offered list depend on check results
 * already present. ExistResultForCombiType and IsResultOfTypeAvailible share one check setup,
 * which they pass to GetCheckResultsData.
 */
using ModelerConnector;
using Ci.SceneDrw2D.Graphics;
using CI.Common;
using CI.CommonUI.Renderer2D;
using CI.ConcreteSetup;
using CI.ConcreteSetup.StandardReinfDWG;
using CI.Material;
using CI.ServicesCommon;
using CI.ServicesPresentTypes.Details;
using CI.ServicesPresentTypes.DRD;
using CI.SimpleIniFile;
using SyneLin.DRDesign;
using SyneLin.DRDesign.CrossSection;
using SyneLin.DRDesign.CrossSectionDrw;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Export;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.ProjectLibrary;
using SyneLin.DRDesign.Reinforcement;
using SyneLin.DRDesign.Tools;
using SyneLin.DRDesignCalculatorTranslator.Interface;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssServiceModel;
using K2SMainEngine;
using K2SPresentation;
using K2SUI.Interface;
using K2SUI.Templates;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CI.GMessage;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem: IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Returns true (enabled) unless a group can be found for the operation and carries a point
        /// load param with a MasterDevice set. With no model, no matching group or no point load
        /// param, the default is true.
        /// </summary>
        public BoolParam IsPointLoadPosEnabled(int operationId)
        {
            if (null != DRDesignModel2D)
            {
                // The same id is used twice: first to find the case, then to find the impulse
                // inside that case.
                var calcCase = DRDesignModel2D.Cases.FirstOrDefault(c => c.OperationId == operationId);
                var impulse = calcCase == null ? null : calcCase.Impulses.FirstOrDefault(i => i.OperationId == operationId);
                Model2DGroup group = null;

                if (impulse != null)
                {
                    // The first group listed among the impulse's operations wins; any further
                    // matching groups are ignored.
                    group = DRDesignModel2D.Member.Groups.FirstOrDefault(g => impulse.Operations.Contains(g.OperationId));
                }
                else
                {
                    // Without an impulse, the id is treated as a group id of a nonconformity, and
                    // the group is taken from that nonconformity's group list.
                    DRModel2DNonConformity nonConformity = DRDesignModel2D.Nonconformities.Nonconformities.FirstOrDefault(n => n.GroupIdList.Contains(operationId));
                    if (null != nonConformity)
                    {
                        group = DRDesignModel2D.Member.Groups.FirstOrDefault(g => nonConformity.GroupIdList.Contains(g.OperationId));
                    }
                }

                if (group != null)
                {
                    var pointLoad = group.GetAttribute<IPointLoadParam>();
                    if (pointLoad != null)
                    {
                        if (null == pointLoad.MasterDevice)
                        {
                            return new BoolParam { Value = true };
                        }
                        else
                        {
                            return new BoolParam { Value = false };
                        }
                    }
                }
            }
            return new BoolParam { Value = true };
        }

        /// <summary>
        /// Uses the same case, impulse and nonconformity lookup as IsPointLoadPosEnabled. Here the
        /// position stays editable only for a line load whose TypeLinePosition is Static; anything
        /// else disables it. Without a line load param the result is true.
        /// </summary>
        public BoolParam IsLineLoadPosEnabled(int operationId)
        {
            if (null != DRDesignModel2D)
            {
                var calcCase = DRDesignModel2D.Cases.FirstOrDefault(c => c.OperationId == operationId);
                var impulse = calcCase == null ? null : calcCase.Impulses.FirstOrDefault(i => i.OperationId == operationId);
                Model2DGroup group = null;

                if (impulse != null)
                {
                    group = DRDesignModel2D.Member.Groups.FirstOrDefault(g => impulse.Operations.Contains(g.OperationId));
                }
                else
                {
                    var nonConformity = DRDesignModel2D.Nonconformities.Nonconformities.FirstOrDefault(n => n.GroupIdList.Contains(operationId));
                    if (null != nonConformity)
                    {
                        group = DRDesignModel2D.Member.Groups.FirstOrDefault(g => nonConformity.GroupIdList.Contains(g.OperationId));
                    }
                }

                if (group != null)
                {
                    var lineLoad = group.GetAttribute<ILineLoadParam>();
                    if (lineLoad != null)
                    {
                        if (lineLoad.TypeLinePosition == TypeLinePosition.Static)
                        {
                            return new BoolParam { Value = true };
                        }
                        else
                        {
                            return new BoolParam { Value = false };
                        }
                    }
                }
            }
            return new BoolParam { Value = true };
        }

        public List<CombinationData> GetCombinationRules()
        {
            var combinationDataList = new List<CombinationData>();

            // CompareTo returning 0 means the command id equals the combination command guid, so
            // only combination records are converted.
            var calcCaseDataCombi = myWsData.Loads.Values.Where(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0);

            foreach (CalcCaseData calcCaseDataCombiItem in calcCaseDataCombi)
            {
                // Records whose data does not convert to CombinationData are skipped without an
                // error.
                CombinationData combinationData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateCombinationCommandGuid).ToDRD(calcCaseDataCombiItem.Data) as CombinationData;
                if (null != combinationData)
                {
                    // Id and name come from the stored load record, replacing whatever the
                    // conversion produced.
                    combinationData.OperationId = calcCaseDataCombiItem.Id;
                    combinationData.Name = calcCaseDataCombiItem.Name;
                    combinationDataList.Add(combinationData);
                }
            }
            return combinationDataList;
        }

        /// <summary>
        /// Converts the other way from GetCombinationRules: builds library item data from the
        /// CombinationData, then stamps the rule's OperationId on it before returning it.
        /// </summary>
        public LibItemData SetCombinationRule(CombinationData data)
        {
            ILibDataItem libDataItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateCombinationCommandGuid);
            LibItemData itemData = libDataItem.FromDRD(data);
            libDataItem.SetOperationID(data.OperationId, itemData);
            return itemData;
        }
        public List<int> GetAvailableCalcCase(CheckSetupData.TypeTable table, StringParam advancedParam)
        {
            StringParam combi = new StringParam() { Value = string.Format("{0}Combi", table) };
            switch (table)
            {
                case CheckSetupData.TypeTable.Summary:
                    // The Summary table offers every active load record, whatever its command
                    // type.
                    return myWsData.Loads.Values.Where(c => c.IsActive).Select(c => c.Id).ToList();
                case CheckSetupData.TypeTable.UlsStrength:
                case CheckSetupData.TypeTable.BondModel:
                    // Every term indexes c.Data, so each record needs at least one Data entry, and
                    // a second one where Data[1] is read. && binds tighter than ||, so each
                    // ExistResultForCombiType test guards only the term right before it. Example:
                    // a combination with Data[0] 5 and Data[1] 0 fails the first five combination
                    // terms. It is still offered when no accidental results exist, because Data[0]
                    // is not 10. ExistResultForCombiType returns false for SeismicCombination, so
                    // the last term passes for every combination whose Data[0] is not 10.
                    return myWsData.Loads.Values.Where(c =>
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCalcCaseCommandGuid) == 0 && c.Data[0] == 1) ||
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCalcCaseCommandGuid) == 0 && c.Data[0] == 2) ||
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateAccidentImpactCommandGuid) == 0 && c.Data[0] == 4) ||
((c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 2)) ||
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 1 && c.Data[1] == 1) ||
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[1] == 2) &&
                ExistResultForCombiType(CombinationType.Combination) == false ||
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateActualAuxiliaryCommandGuid) == 0) ||
((c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] != 10)) &&
                ExistResultForCombiType(CombinationType.AccidentalCombination) == false ||
((c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] != 10)) &&
                ExistResultForCombiType(CombinationType.SeismicCombination) == false
                        ).Select(c => c.Id).ToList();

                case CheckSetupData.TypeTable.Auxiliary:

                    // A non-empty advancedParam replaces the default combi name built above.
                    if (advancedParam != null && !string.IsNullOrEmpty(advancedParam.Value))
                    {
                        combi = advancedParam;
                    }
                    // Auxiliary offers calc cases with Data[0] 3 or 6, plus combinations that have
                    // Data[0] 2, or Data[0] 1 together with Data[1] 1. No result check applies
                    // here.
                    return myWsData.Loads.Values.Where(c =>
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCalcCaseCommandGuid) == 0 && c.Data[0] == 3) ||
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCalcCaseCommandGuid) == 0 && c.Data[0] == 6) ||
((c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 2)) ||
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 1 && c.Data[1] == 1)
                ).Select(c => c.Id).ToList();
                case CheckSetupData.TypeTable.CrackWidth:
                case CheckSetupData.TypeTable.StressLimitation:
                case CheckSetupData.TypeTable.CheckDeflection:
                    // The SLS tables offer combinations with Data[0] 2 only when Combination
                    // results exist. The result check runs for each such record, so with no
                    // results the list is empty.
                    return myWsData.Loads.Values.Where(c =>
((c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 2 && ExistResultForCombiType(CombinationType.Combination)))
                ).Select(c => c.Id).ToList();
            }
            // Any table not listed above ends here with an exception, not an empty list.
            throw new NotImplementedException("GetAvailableCalcCase");
        }

        /// <summary>
        /// Get available SLS combination
        /// </summary>
        /// <returns>IEnumerable of the calculation case IDs</returns>
        private IEnumerable<int> GetAvailableSLSCombination()
        {
            // All three SLS tables use the same filter, so the three queries return the same ids.
            StringParam combi = new StringParam() { Value = string.Format("{0}Combi", CheckSetupData.TypeTable.StressLimitation) };

            List<int> listOfII = myWsData.Loads.Values.Where(c =>
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 2)).Select(c => c.Id).ToList();

            combi = new StringParam() { Value = string.Format("{0}Combi", CheckSetupData.TypeTable.CrackWidth) };

            listOfII.AddRange(myWsData.Loads.Values.Where(c =>
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 2)
                ).Select(c => c.Id));

            combi = new StringParam() { Value = string.Format("{0}Combi", CheckSetupData.TypeTable.CheckDeflection) };

            listOfII.AddRange(myWsData.Loads.Values.Where(c =>
                (c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0 && c.Data[0] == 2)
                ).Select(c => c.Id));

            // Distinct removes the repeats from the three appended queries. Example: matching ids
            // 4 and 7 produce 4, 7, 4, 7, 4, 7, which becomes 4, 7.
            return listOfII.Distinct();
        }

        /// <summary>
        /// Test the existence of the combination type
        /// </summary>
        /// <param name="combiType">searched combi type</param>
        /// <returns></returns>
        public bool ExistResultForCombiType(CombinationType combiType)
        {
            // Only Combination and AccidentalCombination are looked up in the check results; every
            // other type returns false without reading them.
            switch (combiType)
            {
                case CombinationType.Combination:
                case CombinationType.AccidentalCombination:
                    // Requests extreme-case results of the check task, with increment index -1.
                    CheckSetupData checkSetupData = new CheckSetupData() { CurrentExtremCaseItemData = CaseCaseSelectType.ForExtrem, ActualTaskID = TaskIdent.mDRDCheck, ActualIncrementIndex = -1 };
                    var checkResultsData = GetCheckResultsData(checkSetupData, true);
                    // If no check results are available, the type counts as absent.
                    if (checkResultsData != null)
                    {
                        return checkResultsData.SummaryGroup.Values.Any(s => s.CalcCaseType == combiType);
                    }
                    break;
                default:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Test the existence of the result by type
        /// </summary>
        /// <param name="checkType"></param>
        /// <returns>true if a result of the given type exists</returns>
        public bool IsResultOfTypeAvailible(SummaryCheckResData.SummaryCheckType checkType)
        {
            // Uses the same check setup as ExistResultForCombiType, but matches summary entries by
            // CheckType, not CalcCaseType. Returns false when no results are available.
            CheckSetupData checkSetupData = new CheckSetupData() { CurrentExtremCaseItemData = CaseCaseSelectType.ForExtrem, ActualTaskID = TaskIdent.mDRDCheck, ActualIncrementIndex = -1 };
            var checkResultsData = GetCheckResultsData(checkSetupData, true);
            return checkResultsData != null && checkResultsData.SummaryGroup.Values.Any(s => s.CheckType == checkType);
        }
    }
}
