/*
 * Builds a one-row summary table for a span-to-depth deflection check. It shows the N, My and Mz
 * forces, the λ and λd values, the exploitation and its limit, and the check result. The
 * combination type of the stored result decides which explanation texts the three force columns
 * carry. Table() needs a non-null result, because it reads CombiType before it builds any column.
 * The eight definitions are paired with a row list that holds that result and passed to
 * SimpleTable.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableSummaryDeflectionEC2 : HtmlTable
    {
        IResSLSDeflectionCheckByLimitSpanToDepthEC2 actResult;

        public HtmlTableSummaryDeflectionEC2(IResSLSDeflectionCheckByLimitSpanToDepthEC2 actResult, System.Windows.ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Only characSLS selects the characteristic texts, and every other combination type
            // falls through to the QuasiSLS texts in the three ternaries below.
            bool  checkCharacterSlsNForce = actResult.CombiType == GALVENO.Analysis.CombinationType.characSLS;


            TableColumnDefinition n = new TableColumnDefinition("Fd.N", "N", new ForceConverter(), checkCharacterSlsNForce ? Resources.DictionaryConcreteResultsString_CharacteristicSLSNForce : Resources.DictionaryConcreteResultsString_QuasiSLSNForce, true);
            TableColumnDefinition my = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), checkCharacterSlsNForce ? Resources.DictionaryConcreteResultsString_CharacteristicSLSMyMoment : Resources.DictionaryConcreteResultsString_QuasiSLSMyMoment, true);
            TableColumnDefinition mz = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), checkCharacterSlsNForce ? Resources.DictionaryConcreteResultsString_CharacteristicSLSMzMoment : Resources.DictionaryConcreteResultsString_QuasiSLSMzMoment, true);

            TableColumnDefinition lambda = new TableColumnDefinition("Lambda", "λ", new CoeffConverter(), Resources.DictionaryConcreteResultsString_DeflectionLambdaExplanation, true);
            TableColumnDefinition lambdad = new TableColumnDefinition("Lambdad", ProtocolHelpersCs.WriteSubscriptValue("λ", "d"), new CoeffConverter(), Resources.DictionaryConcreteResultsString_DeflectionLambda_dExplanation, true);
            // These headers come from Resources rather than from symbols, so the column titles
            // follow the loaded dictionary.
            TableColumnDefinition checkValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition limitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // This definition passes null in the fourth position and the explanation last, unlike
            // the seven definitions above.
            TableColumnDefinition result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(),null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // My and Mz share the BendMomentConverter type, so these parameters give each
            // converter a component name, N, My or Mz, that matches its column.
            n.ConverterParameter = "N";
            my.ConverterParameter = "My";
            mz.ConverterParameter = "Mz";
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(n);
            cols.Add(my);
            cols.Add(mz);
            cols.Add(lambda);
            cols.Add(lambdad);
            cols.Add(checkValue);
            cols.Add(limitCheckValue);
            cols.Add(result);


            // The row list holds only actResult, so the summary is always a single row.
            List<object> linesResult = new List<object>();
            linesResult.Add(actResult);

            if (linesResult.Count == 0)
                return null;
            return new SimpleTable(linesResult, cols);
        }
    }
}
