using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A data grid that takes values pasted from the clipboard (a block of a spreadsheet: rows on lines,
    /// cells split by tabs): they are written into the rows from the current cell on, column by column,
    /// each row in one edit. Copying is the data grid's own.
    /// </summary>
    public class ClipboardDataGrid : DataGrid
    {
        /// <summary>
        /// An empty grid that pastes on Ctrl+V.
        /// </summary>
        public ClipboardDataGrid()
        {
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, (s, e) => this.Paste(Clipboard.GetText()), (s, e) => e.CanExecute = !this.IsReadOnly && Clipboard.ContainsText()));
        }

        /// <summary>
        /// Splits clipboard text into rows of cell values; a last empty line is dropped.
        /// </summary>
        public static IList<string[]> ParseClipboardText(string text)
        {
            var rows = new List<string[]>();
            if (string.IsNullOrEmpty(text))
                return rows;
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            int count = lines.Length;
            if (count > 0 && lines[count - 1].Length == 0)
                count--;
            for (int i = 0; i < count; i++)
                rows.Add(lines[i].Split('\t'));
            return rows;
        }

        /// <summary>
        /// Writes the values of <paramref name="text"/> into the grid from the current cell (or the first
        /// one) on; values past the last row or column are dropped.
        /// </summary>
        public void Paste(string text)
        {
            IList<string[]> rows = ParseClipboardText(text);
            if (rows.Count == 0 || this.Columns.Count == 0)
                return;
            int firstRow = this.CurrentItem != null ? Math.Max(0, this.Items.IndexOf(this.CurrentItem)) : 0;
            int firstColumn = this.CurrentColumn != null ? this.CurrentColumn.DisplayIndex : 0;
            for (int r = 0; r < rows.Count && firstRow + r < this.Items.Count; r++)
            {
                object item = this.Items[firstRow + r];
                if (item == CollectionView.NewItemPlaceholder)
                    break;
                var editable = item as IEditableObject;
                editable?.BeginEdit();
                for (int c = 0; c < rows[r].Length && firstColumn + c < this.Columns.Count; c++)
                {
                    DataGridColumn column = this.ColumnFromDisplayIndex(firstColumn + c);
                    if (!column.IsReadOnly)
                        column.OnPastingCellClipboardContent(item, rows[r][c]);
                }
                editable?.EndEdit();
            }
        }
    }
}
