/*
 * Builds the same tendon stress check table as the EC2 variant, but with limit texts, tooltips and
 * result codes taken from the SIA resources. Table defines eight columns and fills them from
 * AddTableData. AddTableData pairs each tendon with its view model and design member, computes its
 * result and wraps it, together with its first and last stage results, in a TendonLossesViewModel
 * inside a TendonsCheckRowVM. The constructor only stores its inputs, and all work happens when
 * Table runs.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Prestress.Properties;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableTendonsCheckHeaderSIA : HtmlTable
    {
        /// <summary>
        /// Inputs kept for Table. If tendonResults, tendonsViewModels or tendons is null, no rows
        /// are built and Table returns null.
        /// </summary>
        TendonResults tendonResults = null;
        IList<TendonsViewModel> tendonsViewModels = null;
        IEnumerable<ITendon> tendons = null;
        private TendonsStageResultProvider tendonsStageResultProvider = null;
        private IConcSetup concSetup = null;

        public HtmlTableTendonsCheckHeaderSIA(ResourceDictionary resources, TendonResults tendonResults, IList<TendonsViewModel> tendonsViewModels, IEnumerable<ITendon> tendons, TendonsStageResultProvider tendonsStageResultProvider, IConcSetup concSetup) : base(resources) {
            this.tendonResults = tendonResults;
            this.tendonsViewModels = tendonsViewModels;
            this.tendons = tendons;
            this.tendonsStageResultProvider = tendonsStageResultProvider;
            this.concSetup = concSetup;
        }

        /// <summary>
        /// The two result columns show a CheckSmileImageConverter icon under a header that combines
        /// the translated Result text with a fixed code on a second line. Stress columns go through
        /// StressConverter. A null or empty row list makes Table return null rather than an empty
        /// table.
        /// </summary>
        public override SimpleTable Table() {
            TableColumnDefinition colName = new TableColumnDefinition("Name", Prestress.Properties.Resources.Name, null as IValueConverter, null as IValueConverter, "");
            TableColumnDefinition colMaxInitStress = new TableColumnDefinition("MaxInitStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "ini,max"), new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryTendonDesigner_InitTendonStress, true);
            TableColumnDefinition colLimitStressTendon = new TableColumnDefinition("LimitStressTendon", ProtocolHelpersCs.WriteSubscriptValue("σ", "p,max"), new CI.Common.UnitConverters.StressConverter(), Prestress.Properties.Resources.LimitTendonStressSIATT, true);
            TableColumnDefinition colResultTendon = new TableColumnDefinition("ResultTendon", PrideZa.Translation.Resources.DictionaryTendonDesigner_Result + ProtocolHelpersCs.NewLine + "4.1.5.2.1", new CheckSmileImageConverter(), null as IValueConverter, PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_ResultStatusTendonCheck);
            TableColumnDefinition colStressMin = new TableColumnDefinition("StressMin", ProtocolHelpersCs.WriteSubscriptValue("σ", "min"), new CI.Common.UnitConverters.StressConverter(), "", true);
            TableColumnDefinition colStressMax = new TableColumnDefinition("StressMax", ProtocolHelpersCs.WriteSubscriptValue("σ", "max"), new CI.Common.UnitConverters.StressConverter(), "", true);
            TableColumnDefinition colLimitStressLosses = new TableColumnDefinition("LimitStressLosses", ProtocolHelpersCs.WriteSubscriptValue("σ", "pm0"), new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_StressPm0, true);
            TableColumnDefinition colResultLosses = new TableColumnDefinition("ResultLosses", PrideZa.Translation.Resources.DictionaryTendonDesigner_Result + ProtocolHelpersCs.NewLine + "4.1.5.2.2", new CheckSmileImageConverter(), null as IValueConverter, PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_ResultStatusTendonCheck10_3);
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(colName);
            columns.Add(colMaxInitStress);
            columns.Add(colLimitStressTendon);
            columns.Add(colResultTendon);
            columns.Add(colStressMin);
            columns.Add(colStressMax);
            columns.Add(colLimitStressLosses);
            columns.Add(colResultLosses);
            List<TendonsCheckRowVM> table = this.AddTableData(tendonResults, tendonsViewModels, tendons, concSetup);
            if (table == null || table.Count == 0) {
                return null;
            }
            return new SimpleTable(table, columns) {UseAlternatingRowBackground = true};
        }

        /// <summary>
        /// Produces rows only for tendons that have a matching TendonViewModel, in ascending Name
        /// order. Example: for tendons C, A and B where B has no view model, the rows are A and
        /// then C.
        /// </summary>
        public List<TendonsCheckRowVM> AddTableData(TendonResults tendonResults, IList<TendonsViewModel> tendonsViewModels, IEnumerable<ITendon> tendons, IConcSetup concSetup) {
            if (tendons == null || tendonResults == null || tendonsViewModels == null) {
                return null;
            }
            List<TendonsCheckRowVM> table = new List<TendonsCheckRowVM>();
            // Sorting is stable, so tendons with identical names stay in their original relative
            // order.
            foreach (var t in tendons.OrderBy(x => x.Name)) {
                TendonViewModel findedTendon = null;
                // The first TendonsViewModel that contains a view model for this tendon supplies
                // the match, and the search stops there.
                foreach (var tendonsViewModel in tendonsViewModels) {
                    findedTendon = tendonsViewModel.FirstOrDefault(f => f.Tendon == t);
                    if (findedTendon != null) {
                        break;
                    }
                }

                if (findedTendon != null) {
                    // The first design member whose prestressed attribute contains the tendon
                    // provides the pretensioned calculation data. That data is built from the
                    // project's concrete setup and calc data and passed to GetResult.
                    var buildingdb = findedTendon.Parent.MainViewModel.DesignMembers.FirstOrDefault(db => db.PrestressedAttribute.Tendons.Contains(t));

                    GALVENO.Services.Prestress.ITendonResult res = tendonResults.GetResult(t, buildingdb.PrestressedAttribute.GetPretensionedCalculationData(t, findedTendon.Parent.MainViewModel.Project.ConcreteSetup, findedTendon.Parent.MainViewModel.Project.ProjectConcreteCalcData), null, false, false);


                    ITendonStageResult firstStage = null;
                    ITendonStageResult lastStage = null;

                    // Without short-term losses no stage lookup is made and both stages stay null.
                    // Otherwise the first and last stage results are taken, and these are the same
                    // object when only one exists.
                    if (res.ListShortTermLosses.Any()) {
                        var stage = tendonsStageResultProvider.GetTendonPrestressedStageResult(findedTendon.Tendon, res);
                        firstStage = stage != null && stage.Any() ? stage.FirstOrDefault() : null;
                        lastStage = stage != null && stage.Any() ? stage.LastOrDefault() : null;
                    }
                    // The concSetup argument of this method, not the project's ConcreteSetup, is
                    // handed to the losses view model.
                    TendonLossesViewModel checkInitStress = new TendonLossesViewModel(res, firstStage, lastStage, concSetup);
                    if (tendonResults != null && findedTendon != null) {
                        table.Add(new TendonsCheckRowVM(checkInitStress, findedTendon));
                    }
                }
            }
            return table;
        }
    }
}
