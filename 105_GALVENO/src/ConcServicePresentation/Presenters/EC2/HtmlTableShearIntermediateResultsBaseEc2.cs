/*
 * Builds a one-row table of intermediate shear values for a single combination result of type
 * IResULSShearOneCombiEC2, for output through the HtmlTable base. The constructor keeps the result
 * and hands the resource dictionary to the base class. Table defines each column from a key, a
 * header built with the ProtocolHelpersCs subscript and superscript helpers, a converter and a
 * translated explanation. It then pairs the column list with the stored result in a SimpleTable.
 * The chi column is the only one that depends on a value of the result.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using Strings = PrideZa.Translation.Resources;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableShearIntermediateResultsBaseEc2 : HtmlTable
    {
        /// <summary>
        /// This result is the only row of the table. It is set once in the constructor and read
        /// each time Table runs.
        /// </summary>
        private readonly IResULSShearOneCombiEC2 actResult;

        public HtmlTableShearIntermediateResultsBaseEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // The nc column is built with a null converter, while every other column in this table
            // is given one.
            var colnc = new TableColumnDefinition("nc", ProtocolHelpersCs.WriteSubscriptValue("n", "c"), null, Strings.DictionaryConcreteResultsString_ShearncExplanation, true);
            var colasw = new TableColumnDefinition("asw", ProtocolHelpersCs.WriteSubscriptValue("a", "sw"), new PLL_LConverter(), Strings.DictionaryConcreteResultsString_ShearAswExplanation, true);
            var colAsl = new TableColumnDefinition("asl", ProtocolHelpersCs.WriteSubscriptValue("A", "sl"), new PLLConverter(), Strings.DictionaryConcreteResultsString_ShearAslExplanation, true);
            var colbw = new TableColumnDefinition("bw", ProtocolHelpersCs.WriteSubscriptValue("b", "w"), new PLConverter(), Strings.DictionaryConcreteResultsString_ShearbwExplanation, true);
            var cold = new TableColumnDefinition("d", "d", new PLConverter(), Strings.DictionaryConcreteResultsString_ExplanationEffectiveDepth, true);
            var colZ = new TableColumnDefinition("z", "z", new PLConverter(), Strings.DictionaryConcreteResultsString_ExplanationOfLeverArm, true);
            var coltheta = new TableColumnDefinition("theta", "θ", new AngleConverter(), Strings.DictionaryConcreteResultsEc2_ShearThetaExplanation, true);
            var colalpha = new TableColumnDefinition("alpha", "α", new AngleConverter(), Strings.DictionaryConcreteResultsEc2_ShearAlfaExplanation, true);
            // The header nests the two helpers: the σ* superscript is built first, turned into a
            // string, and then given the cp subscript.
            var colsigmacp2 = new TableColumnDefinition("sigmacp2", ProtocolHelpersCs.WriteSubscriptValue(ProtocolHelpersCs.WriteSuperscriptValue("σ", "*").ToString(), "cp"), new StressConverter(), Resources.ShearSigmacp2Explanation, true);
            var colalphacw = new TableColumnDefinition("alphacw", ProtocolHelpersCs.WriteSubscriptValue("α", "cw"), new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearAlfacwExplanation, true);
            var colchi = new TableColumnDefinition("chi", "χ", new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearChiExplanation, true);

            // List order is the column order. Chi is left out here so that it can be appended
            // last, and only when it has a value.
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>()
            {
                colnc,
                colasw,
                colAsl,
                colbw,
                cold,
                colZ,
                coltheta,
                colalpha,
                colsigmacp2,
                colalphacw
            };
            // A NaN chi leaves the column out. With chi = 0.5 the table has 11 columns; with NaN
            // it has 10.
            if (!double.IsNaN(actResult.chi))
            {
                cols.Add(colchi);
            }
            // The row list holds only the stored result, so the table produced has one row.
            List<object> objects = new List<object>();
            objects.Add(this.actResult);

            if (objects.Count == 0)
            {
                return null;
            }

            return new SimpleTable(objects, cols);
        }
    }
}
