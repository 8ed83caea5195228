/*
 * Refers to one cell of a SheetModel by its row and column and offers write-only setters. They
 * store text or a number as the cell's value, add a number format, or add a named range, each
 * built on that single cell.
 */
using PrideZa.Spreadsheets.Abstractions;

namespace Singletons
{
    internal sealed class CellBinding
    {
        /// <summary>
        /// Not checked for null, so any setter throws when the sheet is null.
        /// </summary>
        private readonly SheetModel sheet;
        private readonly int row;
        private readonly int column;

        public CellBinding(SheetModel sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        public string CellText
        {
            set
            {
                // The cell indexer replaces the value, so text and number setters overwrite each
                // other.
                sheet.Cells[new CellRef(row, column)] = new CellValue(value);
            }
        }

        public double CellNumber
        {
            set
            {
                sheet.Cells[new CellRef(row, column)] = new CellValue(value);
            }
        }

        /// <summary>
        /// The number format of the cell (as RangeText, each assignment adds one more one-cell format).
        /// </summary>
        public string NumberFormat
        {
            set
            {
                sheet.NumberFormats.Add(new RangeNumberFormat(new CellRange(row, column, row, column), value));
            }
        }

        public string RangeText
        {
            set
            {
                // Each assignment appends one more named range over this cell instead of renaming
                // an existing one.
                sheet.Ranges.Add(new NamedRange(new CellRange(row, column, row, column), value));
            }
        }
    }
}
