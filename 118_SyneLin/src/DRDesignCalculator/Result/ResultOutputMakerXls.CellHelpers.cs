/*
 * Writes result data into an ExcelSheet: sheet header fields, three-column text rows, and lists of
 * doubles joined into one string.
 */
using System.Collections.Generic;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        private void WriteRowCells(ExcelSheet sheet, int row, string type, string annotation, string value)
        {
            // Columns 1 to 3 of the given row receive the three strings in order.
            CellGrid.GetCells(sheet)[row, 1].Value = type;
            CellGrid.GetCells(sheet)[row, 2].Value = annotation;
            CellGrid.GetCells(sheet)[row, 3].Value = value;
        }

        private string JoinFormattedValues(IList<double> values)
        {
            string result = string.Empty;

            foreach(double val in values)
            {
                // The separator follows every value, the last included: values 1.5 and 2 give
                // "1.5", separator, "2", separator; an empty list yields an empty string.
                result = result + val.ToString() + ResourceStrings.GetText(3291);
            }
            return result;
        }

        private int BoolToInt(bool value)
        {
            if (value)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        private void WriteHeaderFields(ExcelSheet sheet)
        {
            sheet.Name = ResourceStrings.GetText(7200);
            // Column 1 gets the resource title text in row 1 and Version in row 2.
            CellGrid.GetCells(sheet)[1, 1].Value = ResourceStrings.GetText(7215);
            CellGrid.GetCells(sheet)[2, 1].Value = Version;
        }
    }
}
