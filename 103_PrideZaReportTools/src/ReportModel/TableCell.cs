namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>
    /// A cell of a TableRow: the column it stands in, how many rows and columns it spans (1 is
    /// none) and its text.
    /// </summary>
    public class TableCell
    {
        public TableCell()
        {
        }

        public TableCell(int columnIndex)
        {
            ColumnIndex = columnIndex;
        }

        public int ColumnIndex { get; set; }

        public int RowSpan { get; set; } = 1;

        public int ColumnSpan { get; set; } = 1;

        public string Content { get; set; }
    }
}
