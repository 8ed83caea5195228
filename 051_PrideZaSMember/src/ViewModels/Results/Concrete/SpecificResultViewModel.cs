/*
 * Builds the table of concrete results for one specific check and keeps the store's drawing setup
 * in step with the selected row. The constructor resolves a calculator id from the check type and
 * country code, turns each member's zone check results into rows and gives them to the base
 * through Database. Selecting a row writes its section into the cloned drawing setup and
 * dispatches SetDrawingsSetup.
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

    internal class SpecificResultViewModel : ConcreteResultViewModelBase
    {
        public SpecificResultViewModel(IStore<SMemberState> memberStore, CheckResultInx type, GALVENO.CountryCode code, Dictionary<int, GALVENO.Services.CheckResults.ICheckResult1DKey> results) : base(memberStore)
        {
            // The same id is used below to pick the check out of every zone result.
            Guid connectionId = GetCalculatorId(type, code);
            List<ResultTableData> resultTableDatas = GetSpecificResultCollection(connectionId, results);
            Database = new DatabaseFactory(resultTableDatas);
        }

        /// <summary>
        /// Produces one row per zone result that has a check for calculatorId, member by member, so
        /// an empty results dictionary gives an empty list. The dictionary key is the member
        /// number, used both to look up the member length and as the row's MemberName.
        /// </summary>
        private List<ResultTableData> GetSpecificResultCollection(Guid calculatorId, Dictionary<int, GALVENO.Services.CheckResults.ICheckResult1DKey> results)
        {
            List<ResultTableData> result = new List<ResultTableData>();
            
            var memberState = this.store.GetState();

            ISubStructureLoading iSubLoad = null;
            // iSubLoad is filled from the current substructure loading and is later passed to
            // GetCombinations to build each row's controlling values.
            bool bLoaded = memberState.CalculationResults.GetConcreteCheckResults(memberState.CalculationResults.SubStructureLoading, out iSubLoad);

            foreach (var key in results)
            {
                GALVENO.Services.CheckResults.ICheckResult1DKey checkResult1D = key.Value;

                double length = this.GetLength(key.Key);

                foreach (var obj in checkResult1D)
                {
                    if ((IConcreteZoneCheckResult)obj != null)
                    {
                        IConcreteZoneCheckResult concreteZoneCheckResult = (IConcreteZoneCheckResult)obj;
                        
                        GALVENO.Results.Checks.IResultCheckBase check = GetCheckFromZoneCheckResult(concreteZoneCheckResult, calculatorId);

                        // A zone result with no check for this calculator produces no row.
                        if (check != null)
                        {
                            // The pair computed from the transverse shear and effort lists and the
                            // member length is shown as tension, then compression. Each value is
                            // converted to text with the Force parameter, and the two are joined
                            // as "tension / compression".
                            Tuple<double, double> tuple = CalTransverseReinforcementUtilization(DetailingConverter.GetTransShearEffortCheckList(concreteZoneCheckResult), GetEffortControlList(concreteZoneCheckResult), length);

                            string controllingValues = GetCombinations(iSubLoad, concreteZoneCheckResult, check);
                            CI.Common.UnitConverters.GLConverter tensionStateConverter = GetTensionStateConverter();

                            object tensionStateValue = tensionStateConverter.Convert(tuple.Item1, typeof(string), "Force", null);
                            object compressionStateValue = tensionStateConverter.Convert(tuple.Item2, typeof(string), "Force", null);

                            ResultTableData resultTableData = new ResultTableData();

                            resultTableData.DesignSectionCase = concreteZoneCheckResult.DesignSectionCase;
                            resultTableData.CheckType = check.CheckType;
                            resultTableData.MemberName = string.Format("{0}", key.Key);
                            resultTableData.TensionCompressionState = string.Format("{0} / {1}", tensionStateValue, compressionStateValue);
                            resultTableData.ControllingValues = controllingValues;
                            resultTableData.Passed = check.Passed;

                            result.Add(resultTableData);
                        }
                    }
                }
            }

            return result;
        }

        protected override void OnSelectedItemChanged(ResultTableData oldItem, ResultTableData newItem)
        {
            PrideZa.Structure.Presentation.ResultsDrawingSetup drawingsSetup = this.store.GetState().Results.DrawingsSetup.Clone();

            // Any selection after the first dispatches. On the first selection (oldItem null), it
            // dispatches only while the drawing type is still the enum default, so a drawing type
            // that is already chosen is left alone.
            if (newItem != null && (oldItem != null ||
                (oldItem == null && drawingsSetup.ConcreteDrawingSettings.DrawingSectionType == default(PrideZa.Structure.Presentation.ConcreteDrawingTypes))))
            {
                // The new settings keep the current drawing type and point at the row's section.
                // Other settings are not copied over.
                drawingsSetup.ConcreteDrawingSettings = new PrideZa.Structure.Presentation.ConcreteDrawingSettings
                {
                    DrawingSectionType = drawingsSetup.ConcreteDrawingSettings.DrawingSectionType,
                    IsInitialized = true,
                    DocumentProxy = newItem.SectionId
                };

                this.store.Dispatch(new SetDrawingsSetup(drawingsSetup));
            }
        }
    }
}
