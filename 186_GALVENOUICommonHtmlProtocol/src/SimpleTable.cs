using System.Collections;
using System.Collections.Generic;

namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>
    /// Rows (any objects) and the column definitions that read them; written as HTML by
    /// ProtocolHelpersCs.WriteSimpleTable.
    /// </summary>
    public class SimpleTable
    {
        public SimpleTable()
        {
        }

        public SimpleTable(IEnumerable dataSource, IEnumerable<TableColumnDefinition> columnsDefinition)
        {
            this.DataSource = dataSource;
            this.ColumnsDefinition = columnsDefinition;
        }

        /// <summary>Explanatory: symbol and explanation pairs listed under the table beside the columns' ones.</summary>
        public SimpleTable(IEnumerable dataSource, IEnumerable<TableColumnDefinition> columnsDefinition, IDictionary<object, string> explanatory)
            : this(dataSource, columnsDefinition)
        {
            this.Explanatory = explanatory;
        }

        public IEnumerable DataSource { get; set; }

        public IEnumerable<TableColumnDefinition> ColumnsDefinition { get; set; }

        public IDictionary<object, string> Explanatory { get; set; }

        public bool UseAlternatingRowBackground { get; set; }
    }
}
