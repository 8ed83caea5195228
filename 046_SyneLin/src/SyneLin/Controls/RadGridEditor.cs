namespace SyneLin.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Telerik grid set up as a table editor: cells are selected and edited in place, with no grouping,
    /// filtering or column freezing.
    /// </summary>
    public class RadGridEditor : RadGridView
    {
        /// <summary>
        /// Sets the grid up for editing its rows cell by cell.
        /// </summary>
        public void InitGridEditor()
        {
            this.IsReadOnly = false;
            this.SelectionUnit = GridViewSelectionUnit.Cell;
            this.SelectionMode = SelectionMode.Extended;
            this.ShowGroupPanel = false;
            this.IsFilteringAllowed = false;
            this.CanUserFreezeColumns = false;
            this.CanUserReorderColumns = false;
            this.RowIndicatorVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the grid up for editing its rows cell by cell (<see cref="InitGridEditor"/>).
        /// </summary>
        public void InitializeEditor()
        {
            this.InitGridEditor();
        }

        /// <summary>
        /// Gives the grid a context menu that shows or hides each column; the menu lists the columns
        /// as they stand when it opens.
        /// </summary>
        public void AddHeaderMenu()
        {
            var menu = new ContextMenu();
            menu.Opened += (s, e) =>
            {
                menu.Items.Clear();
                foreach (var column in this.Columns)
                {
                    var item = new MenuItem { Header = column.Header ?? column.UniqueName, IsCheckable = true, IsChecked = column.IsVisible };
                    item.Click += (o, a) => column.IsVisible = item.IsChecked;
                    menu.Items.Add(item);
                }
            };
            this.ContextMenu = menu;
        }
    }
}
