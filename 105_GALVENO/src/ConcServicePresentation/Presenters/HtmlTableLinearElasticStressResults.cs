/*
 * Builds the linear elastic stress result table with member, Dx, combination, the forces N, My and
 * Mz, the extreme stress and its point type. The results sequence goes to SimpleTable unchanged,
 * without the removal of repeated rows that the description table applies. Column text comes
 * partly from this project's Properties resources and partly from the shared concrete translation
 * resources.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableLinearElasticStressResults : HtmlTable
    {
        private IEnumerable<LinearElasticStressVM> results;
        public HtmlTableLinearElasticStressResults(ResourceDictionary resources, IEnumerable<LinearElasticStressVM> results) : base(resources)
        {
            this.results = results;
        }

        public override SimpleTable Table()
        {
            // Member and Dx are given as literal property names rather than nameof, so renaming
            // those properties will not update these strings.
            TableColumnDefinition memberTT = new TableColumnDefinition("Member", Resources.StressMember);
            // Dx uses the same text as property name and header, and a GLConverter formats its
            // values.
            TableColumnDefinition plateTT = new TableColumnDefinition("Dx", "Dx", new GLConverter());
            TableColumnDefinition combinationTT = new TableColumnDefinition(nameof(LinearElasticStressVM.Combination), Resources.StressCombination);
            // The explanations for N, My and Mz come from the concrete results translation
            // resources; the other texts come from the local Resources class.
            TableColumnDefinition nTT = new TableColumnDefinition(nameof(LinearElasticStressVM.N), "N", new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSNForce, true);
            TableColumnDefinition MyTT = new TableColumnDefinition(nameof(LinearElasticStressVM.My), ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment, true);
            TableColumnDefinition MzTT = new TableColumnDefinition(nameof(LinearElasticStressVM.Mz), ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment, true);
            TableColumnDefinition StressTT = new TableColumnDefinition(nameof(LinearElasticStressVM.Stress), "σ", new StressConverter(),  Resources.StressExtremeExp, true);
            TableColumnDefinition PointTypeTT = new TableColumnDefinition(nameof(LinearElasticStressVM.PointType), Resources.PoinExtreme, null, Resources.PointExtremeExp, true);

            // As in the extreme fibre table, each force and moment column carries the name of its
            // component as ConverterParameter.
            nTT.ConverterParameter = "N";
            MyTT.ConverterParameter = "My";
            MzTT.ConverterParameter = "Mz";

            List<TableColumnDefinition> tableColDef = new List<TableColumnDefinition>();
            tableColDef.Add(memberTT);
            tableColDef.Add(plateTT);
            tableColDef.Add(combinationTT);
            tableColDef.Add(nTT);
            tableColDef.Add(MyTT);
            tableColDef.Add(MzTT);
            tableColDef.Add(StressTT);
            tableColDef.Add(PointTypeTT);

            // An empty results sequence gives null instead of an empty table.
            if (results.Count() == 0) return null;

            return new SimpleTable(results, tableColDef);
        }
    }
}
