/*
 * Builds a one-row table of the section and stress values used for the prestress case of a single
 * combination result, for output through HtmlTable. The constructor stores the result and passes
 * the resources to the base class. Table defines four fixed columns and pairs them with the stored
 * result in a SimpleTable.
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
    public class HtmlTableShearIntermediateResultsPrestressEc2 : HtmlTable
    {
        /// <summary>
        /// This result is the only row of the table and is set once in the constructor.
        /// </summary>
        private IResULSShearOneCombiEC2 actResult;

        public HtmlTableShearIntermediateResultsPrestressEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Iy uses PLLLLConverter and Sy uses PLLLConverter, so each of these quantities has
            // its own converter.
            var colIy = new TableColumnDefinition("iy", ProtocolHelpersCs.WriteSubscriptValue("I", "y"), new PLLLLConverter(), Strings.DictionaryConcreteResultsEc2_ShearIyExplanation, true);
            var colSy = new TableColumnDefinition("sy", ProtocolHelpersCs.WriteSubscriptValue("S", "y"), new PLLLConverter(), Strings.DictionaryConcreteResultsEc2_ShearSyExplanation, true);
            var colsigmacp = new TableColumnDefinition("sigmacp", ProtocolHelpersCs.WriteSubscriptValue("σ", "cp"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearSigmacpExplanation, true);
            var colfctd = new TableColumnDefinition("fctd", ProtocolHelpersCs.WriteSubscriptValue("f", "ctd"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearFctdExplanation, true);

            // Four columns in display order. The trailing comma after the last item is allowed in
            // a C# collection initializer.
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>()
            {
                colIy,
                colSy,
                colsigmacp,
                colfctd,
            };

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
