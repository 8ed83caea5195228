/*
 * Builds the summary table of concrete check results across all members and keeps the store's
 * drawing setup on the selected row's section. Rows use the Summary calculator for the given
 * country code. Besides the check type, pass state and tension/compression text, they also carry
 * the check's utilization and extended check state. Selecting a row dispatches SetDrawingsSetup
 * with a drawing for that row.
 */
namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    using GALVENO.Results;
    using GALVENO.StructModel.Structure;
    using GALVENO.UI.Services.Concrete.Results;
    using PrideZa.SMemberStore.States;
    using PrideZa.Structure.Presentation.ResultsData;
    using Redux;
    using System;
    using System.Collections.Generic;

    internal class SummaryResultsViewModel : ConcreteResultViewModelBase
    {
        public SummaryResultsViewModel(IStore<SMemberState> memberStore, GALVENO.CountryCode code, Dictionary<int, GALVENO.Services.CheckResults.ICheckResult1DKey> results) : base(memberStore)
        {
            List<ResultTableData> resultTableDatas = GetSummaryResultsCollection(code, results);
            Database = new DatabaseFactory(resultTableDatas);
        }

        /// <summary>
        /// Walks each member's zone check results in dictionary order and adds one row for every
        /// zone that has a check for the Summary calculator. Members without such checks add
        /// nothing.
        /// </summary>
        private List<ResultTableData> GetSummaryResultsCollection(GALVENO.CountryCode code, Dictionary<int, GALVENO.Services.CheckResults.ICheckResult1DKey> results)
        {
            List<ResultTableData> resultTableDatas = new List<ResultTableData>();
            
            var memberState = this.store.GetState();

            // The calculator id is fixed to the Summary check type, so only the country code
            // changes it.
            Guid connectionId = GetCalculatorId(CheckResultInx.Summary, code);
            ISubStructureLoading iSubLoad = null;
            bool bLoaded = memberState.CalculationResults.GetConcreteCheckResults(memberState.CalculationResults.SubStructureLoading, out iSubLoad);
            
            foreach (var key in results)
            {
                GALVENO.Services.CheckResults.ICheckResult1DKey checkResult1D = key.Value;

                // The member number key gives the length passed to the transverse reinforcement
                // calculation for every zone of that member.
                double length = this.GetLength(key.Key);

                foreach (var obj in checkResult1D)
                {
                    if ((IConcreteZoneCheckResult)obj != null)
                    {
                        IConcreteZoneCheckResult concreteZoneCheckResult = (IConcreteZoneCheckResult)obj;

                        GALVENO.Results.Checks.IResultCheckBase check = GetCheckFromZoneCheckResult(concreteZoneCheckResult, connectionId);

                        if (check != null)
                        {
                            // Item1 and Item2 are each converted to text with the Force parameter
                            // and joined as "Item1 / Item2" in TensionCompressionState.
                            Tuple<double, double> tuple = CalTransverseReinforcementUtilization(DetailingConverter.GetTransShearEffortCheckList(concreteZoneCheckResult), GetEffortControlList(concreteZoneCheckResult), length);

                            string controllingValues = GetCombinations(iSubLoad, concreteZoneCheckResult, check);
                            CI.Common.UnitConverters.GLConverter tensionStateConverter = GetTensionStateConverter();

                            object tensionStateValue = tensionStateConverter.Convert(tuple.Item1, typeof(string), "Force", null);
                            object compressionStateValue = tensionStateConverter.Convert(tuple.Item2, typeof(string), "Force", null);

                            ResultTableData resultTableData = new ResultTableData();

                            resultTableData.DesignSectionCase = concreteZoneCheckResult.DesignSectionCase;
                            resultTableData.CheckType = check.CheckType;
                            resultTableData.MemberName = string.Format("{0}", key.Key);
                            // Only these summary rows take Utilization and ExtendedCheckState from
                            // the check's status; the specific table does not assign them.
                            resultTableData.Utilization = check.Status.Utilization;
                            resultTableData.ExtendedCheckState = check.Status.ExtendedCheckState;
                            resultTableData.TensionCompressionState = string.Format("{0} / {1}", tensionStateValue, compressionStateValue);
                            resultTableData.ControllingValues = controllingValues;
                            resultTableData.Passed = check.Passed;

                            resultTableDatas.Add(resultTableData);
                        }
                    }
                }
            }
            return resultTableDatas;
        }

        protected override void OnSelectedItemChanged(ResultTableData oldItem, ResultTableData newItem)
        {
            var drawingsSetup = this.store.GetState().Results.DrawingsSetup.Clone();

            // Same rule as the specific table: any later selection dispatches. The first selection
            // dispatches only if no drawing type has been chosen yet, that is, the type is still
            // the enum default.
            if (newItem != null && (oldItem != null ||
                (oldItem == null && drawingsSetup.ConcreteDrawingSettings.DrawingSectionType == default(PrideZa.Structure.Presentation.ConcreteDrawingTypes))))
            {
                // newItem is dereferenced here; a deselection does not pass the condition above.
                drawingsSetup.ConcreteDrawingSettings = new PrideZa.Structure.Presentation.ConcreteDrawingSettings
                {
                    DrawingSectionType = newItem.DrawingSectionType,
                    IsInitialized = true,
                    DocumentProxy = newItem.SectionId
                };

                var action = new SetDrawingsSetup(drawingsSetup);
                this.store.Dispatch(action);
            }
        }
    }
}
