namespace Singletons
{
    /// <summary>
    /// The output sheets' cells: the sheet's range, whose [row, column] binds one cell.
    /// </summary>
    internal static class CellGrid
    {
        internal static WorksheetRange GetCells(ExcelSheet sheet)
        {
            return sheet.Range;
        }
    }
}
