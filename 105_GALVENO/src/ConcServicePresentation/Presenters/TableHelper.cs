/*
 * Provides helpers for sizing document table columns. ExtendAllColumnsProportinally rescales every
 * column so that the column widths plus a 2-unit gap between neighbours add up to exactly 650. It
 * shares rounding leftovers out one unit at a time. TestTotalTableWidth sums the current widths
 * together with the same gap allowance.
 */
using GALVENO.UI.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    using GALVENO.UI.Common;
    using System;

    public static class TableHelper
    {
        public static void TestTotalTableWidth(DocumentTable table, double width)
        {
            // Each gap between neighbouring columns counts as 2 units, so four columns start the
            // total at 6.
            double totalWidth = (table.Columns.Count - 1) * 2;
            foreach (System.Windows.Documents.TableColumn tableColumn in table.Columns)
            {
                totalWidth += tableColumn.Width.Value;
            }
        }

        /// <summary>
        /// Rescales the widths in place, keeping their proportions and making them integers. Zero
        /// total width makes the factor infinite or NaN, and Convert.ToInt32 then throws
        /// OverflowException.
        /// </summary>
        public static void ExtendAllColumnsProportinally(DocumentTable documentTable)
        {
            List<int> columnsNewWidth = new List<int>();
            columnsNewWidth.Capacity = documentTable.Columns.Count;
            columnsNewWidth.TrimExcess();

            double width = documentTable.Columns.Sum(c => c.Width.Value);
            // The scale factor maps the current width sum onto 650 minus the gaps. For example,
            // three columns of 100 each give (650 - 4) / 300 ≈ 2.153.
            var newWidth = (650 - (documentTable.Columns.Count - 1) * 2) / width;

            for (int i = 0; i < documentTable.Columns.Count; i++)
            {
                // Flooring keeps the sum from exceeding 650. In the example each column becomes
                // floor(215.33) = 215.
                columnsNewWidth.Add(Convert.ToInt32(Math.Floor(documentTable.Columns[i].Width.Value * newWidth)));
            }

            int totalWidth = columnsNewWidth.Sum() + (columnsNewWidth.Count - 1) * 2;
            // The remainder lost to flooring is less than one unit per column. In the example,
            // 3·215 + 4 = 649, so diff is 1.
            int diff = 650 - totalWidth;

            for (int i = 0; i < documentTable.Columns.Count; i++)
            {
                GridLength width2;
                // The first diff columns each gain one unit, so the final total is exactly 650. In
                // the example the widths become 216, 215 and 215.
                if (i < diff)
                {
                    width2 = new GridLength(columnsNewWidth[i] + 1);
                }
                else
                {
                    width2 = new GridLength(columnsNewWidth[i]);
                }
                documentTable.Columns[i].Width = width2;
            }
        }
    }
}
