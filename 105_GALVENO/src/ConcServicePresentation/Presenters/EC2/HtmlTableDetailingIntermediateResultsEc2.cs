/*
 * Builds a one-row table of the intermediate values behind the detailing of one combination: two
 * lengths, the ac and act values, and five stress values. The stored result is read only when
 * Table() runs. Table() pairs nine column definitions with a row list that holds that result and
 * passes both to SimpleTable. Each definition has a key, a header and a converter but no
 * explanation text.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableDetailingIntermediateResultsEc2 : HtmlTable
    {
        IResULSDetailingOneCombiEC2 actResult;

        public HtmlTableDetailingIntermediateResultsEc2(IResULSDetailingOneCombiEC2 actResult, System.Windows.ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition bw = new TableColumnDefinition("bw", ProtocolHelpersCs.WriteSubscriptValue("b", "w"), new PLConverter());
            TableColumnDefinition d = new TableColumnDefinition("d", "d", new PLConverter());
            TableColumnDefinition ac = new TableColumnDefinition("ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"), new PLLConverter());
            // The header is the subscript form of b and t followed by " * d". Because of the
            // null-conditional ToString, a null from WriteSubscriptValue leaves just " * d", since
            // C# treats null as empty in string concatenation.
            TableColumnDefinition act = new TableColumnDefinition("act", ProtocolHelpersCs.WriteSubscriptValue("b", "t")?.ToString() + " * d", new PLLConverter());
            TableColumnDefinition fyk = new TableColumnDefinition("fyk", ProtocolHelpersCs.WriteSubscriptValue("f", "yk"), new StressConverter());
            TableColumnDefinition fyd = new TableColumnDefinition("fyd", ProtocolHelpersCs.WriteSubscriptValue("f", "yd"), new StressConverter());
            TableColumnDefinition fck = new TableColumnDefinition("fck", ProtocolHelpersCs.WriteSubscriptValue("f", "ck"), new StressConverter());
            TableColumnDefinition fctm = new TableColumnDefinition("fctm", ProtocolHelpersCs.WriteSubscriptValue("f", "ctm"), new StressConverter());
            TableColumnDefinition fcd = new TableColumnDefinition("fcd", ProtocolHelpersCs.WriteSubscriptValue("f", "cd"), new StressConverter());

            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(bw);
            cols.Add(d);
            cols.Add(ac);
            cols.Add(act);
            cols.Add(fyk);
            cols.Add(fyd);
            cols.Add(fck);
            cols.Add(fctm);
            cols.Add(fcd);

            // Only actResult is added, so the table always has exactly one row.
            List<object> linesResult = new List<object>();
            linesResult.Add(actResult);

            if (linesResult.Count == 0)
                return null;

            return new SimpleTable(linesResult, cols);
        }
    }
}
