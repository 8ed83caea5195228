/*
 * Builds a slenderness table with exactly two rows, one for the y direction and one for z. Each
 * row holds a label, the effective length l0, the slenderness λ and the limit λlim, all read from
 * the IResOverallColumn result. The rows are private SlendernessLine objects. Their property names
 * Text, L0, Lambda and Lambdalim are the same strings used as the first arguments of the four
 * column definitions. Both rows are always added, whatever the values.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableSlendernessOverallCheck : HtmlTable
    {
        /// <summary>
        /// Holder for one table row. Its fields are set only in the constructor, so a row never
        /// changes after it is created.
        /// </summary>
        private class SlendernessLine
        {
            private string text;
            private double l0;
            private double lambda;
            private double lambdalim;

            internal SlendernessLine(string text, double l0, double lambda, double lambdalim)
            {
                this.text = text;
                this.l0 = l0;
                this.lambda = lambda;
                this.lambdalim = lambdalim;
            }

            /// <summary>
            /// These property names match the column keys "Text", "L0", "Lambda" and "Lambdalim" in
            /// Table(); renaming one side without the other breaks the link between them.
            /// </summary>
            private string Text { get { return text; } }
            private double L0 { get { return l0; } }
            private double Lambda { get { return lambda; } }
            private double Lambdalim { get { return lambdalim; } }

        }
        /// <summary>
        /// Supplies the y and z values. It is read on every Table() call.
        /// </summary>
        private IResOverallColumn actResult;
        
        public HtmlTableSlendernessOverallCheck(IResOverallColumn actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition textLineColumn = new TableColumnDefinition("Text", Resources.DictionaryConcreteResultsString_RecalculationAxis, null, string.Empty);
            // The label column is 350 wide to fit the slenderness text plus its direction suffix.
            textLineColumn.Width = new System.Windows.GridLength(350);
            // l0 is formatted with GLConverter, while λ and λlim share CoeffConverter.
            TableColumnDefinition l0Column = new TableColumnDefinition("L0", ProtocolHelpersCs.WriteSubscriptValue("l", "0"), new GLConverter(), string.Empty);
            TableColumnDefinition lambdaColumn = new TableColumnDefinition("Lambda", "λ", new CoeffConverter(), string.Empty);
            TableColumnDefinition lambdalimColumn = new TableColumnDefinition("Lambdalim", ProtocolHelpersCs.WriteSubscriptValue("λ", "lim"), new CoeffConverter(), string.Empty);

            var columnDefs = new List<TableColumnDefinition>();
            columnDefs.Add(textLineColumn);
            columnDefs.Add(l0Column);
            columnDefs.Add(lambdaColumn);
            columnDefs.Add(lambdalimColumn);

            var items = new List<object>();
            // The y row comes first and takes L0Y, LambdaY and LambdaLimY; the z row below takes
            // the matching Z values. Each label is the slenderness text followed by " y┴" or "
            // z┴".
            items.Add(new SlendernessLine(Resources.DictionaryConcreteResultsString_RecalculationSlenderness + " y┴", actResult.L0Y, actResult.LambdaY, actResult.LambdaLimY));
            items.Add(new SlendernessLine(Resources.DictionaryConcreteResultsString_RecalculationSlenderness + " z┴", actResult.L0Z, actResult.LambdaZ, actResult.LambdaLimZ));
            if (items.Count == 0)
                return null;
            return new SimpleTable(items, columnDefs);
        }
    }
}
