using System.Collections.Generic;

namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>A row of a Table: its cells, each placed by its column index.</summary>
    public class TableRow
    {
        public TableRow()
        {
        }

        public TableRow(IEnumerable<TableCell> cells)
        {
            CellCollection.AddRange(cells);
        }

        public List<TableCell> CellCollection { get; } = new List<TableCell>();
    }
}
