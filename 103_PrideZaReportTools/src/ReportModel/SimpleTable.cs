using System.Collections;
using System.Collections.Generic;

namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>
    /// A report's table of row objects read by column definitions; the HTML protocol's
    /// SimpleTable, which writes it, under the report model's name.
    /// </summary>
    public class SimpleTable : GALVENO.UI.Common.HtmlProtocol.SimpleTable
    {
        public SimpleTable()
        {
        }

        public SimpleTable(IEnumerable dataSource, IEnumerable<TableColumnDefinition> columnsDefinition)
            : base(dataSource, columnsDefinition)
        {
        }
    }
}
