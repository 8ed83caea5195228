using System.Collections.Generic;

namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>
    /// A table laid out cell by cell: its columns with their headers and its rows of cells placed
    /// by column index, with the CSS class of the table.
    /// </summary>
    public class Table
    {
        public string StyleKey { get; set; }

        public List<TableColumn> Cols { get; } = new List<TableColumn>();

        public List<TableRow> Rows { get; } = new List<TableRow>();
    }
}
