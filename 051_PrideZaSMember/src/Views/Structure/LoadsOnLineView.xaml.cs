/*
 * Code-behind for a Telerik grid that lists loads on a line. The constructor applies the default
 * grid settings, turns off the group panel and filtering, and hooks the edit and selection events.
 * Edits are refused for read-only rows in columns that have an empty unique name. Opening the row
 * context menu first selects the clicked row and cell; its Copy, Paste and Remove items, chosen by
 * each item's Tag, then run the matching command on that row's LoadOnLineViewModel.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System.Windows;
    using System.Windows.Controls;
    using SyneLin.Controls;
    using PrideZa.SMember.ViewModels.Structure;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for LoadsOnLineView.xaml
    /// </summary>
    public partial class LoadsOnLineView : UserControl
    {
        public LoadsOnLineView()
        {
            this.InitializeComponent();
            this.grid.ApplyDefaultSettings();
            this.grid.ShowGroupPanel = false;
            this.grid.IsFilteringAllowed = false;

            // The handler is registered on the UserControl itself, so SelectionChanged bubbling up
            // from any Selector inside it, the grid included, reaches OnSelectionChanged.
            this.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged));
            this.grid.BeginningEdit += this.Grid_BeginningEdit;
        }

        private void Grid_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // Every row's DataContext must be a LoadOnLineViewModel. Only columns whose UniqueName
            // is empty are locked, so named columns stay editable even on read-only rows.
            if ((e.Row.DataContext as LoadOnLineViewModel).IsReadOnly
                && e.Cell.Column.UniqueName == string.Empty)
            {
                e.Cancel = true;
            }
        }

        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var contextMenu = (RadContextMenu)sender;
            var row = contextMenu.GetClickedElement<GridViewRow>();
            if (row != null)
            {
                // Right-clicking a row that is not both selected and current replaces the whole
                // selection with that row, so the menu commands act on the row the user clicked.
                if (!row.IsSelected || !row.IsCurrent)
                {
                    this.grid.UnselectAll();
                    row.IsSelected = row.IsCurrent = true;
                }

                var cell = contextMenu.GetClickedElement<GridViewCell>();
                if (cell != null)
                {
                    // The clicked cell also becomes current, so the current column follows the
                    // click.
                    cell.IsCurrent = true;
                }

                return;
            }

            // A click outside any row closes the menu at once, so the menu only appears over rows.
            contextMenu.IsOpen = false;
        }

        private void RadContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            var contextMenu = (RadContextMenu)sender;
            var row = contextMenu.GetClickedElement<GridViewRow>();
            var item = e.OriginalSource as RadMenuItem;

            // Nothing runs when the click was outside a row or the row holds some other data type.
            if (row?.DataContext is LoadOnLineViewModel rowModel)
            {
                // Tags are matched as exact, case-sensitive strings. An item with any other tag
                // does nothing, and each command runs only when its CanExecute allows it.
                if (item.Tag != null)
                {
                    string menuTag = item.Tag.ToString();
                    if (string.Equals(menuTag, "Copy"))
                    {
                        if (rowModel.CopyCommand.CanExecute(null))
                        {
                            rowModel.CopyCommand.Execute(null);
                        }
                    }
                    else if (string.Equals(menuTag, "Paste"))
                    {
                        if (rowModel.PasteCommand.CanExecute(null))
                        {
                            rowModel.PasteCommand.Execute(null);
                        }
                    }
                    else if (string.Equals(menuTag, "Remove"))
                    {
                        if (rowModel.RemoveCommand.CanExecute(null))
                        {
                            rowModel.RemoveCommand.Execute(null);
                        }
                    }
                }
            }
        }
    }
}
