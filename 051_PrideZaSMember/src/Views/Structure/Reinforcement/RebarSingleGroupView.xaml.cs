/*
 * Grid view with a context menu. On opening, the menu makes the right-clicked row selected and
 * current, and the clicked cell current, and it closes itself when opened outside any row. Chosen
 * items are then mapped by their Tag string to the New, Delete and ClearAll commands of that row's
 * LoadOnLineViewModel. Because Opened runs before an item can be clicked, the selection already
 * matches the clicked row when a command executes.
 */
using System.Windows;

namespace PrideZa.SMember.Views.Structure.Reinforcement
{
	/// <summary>
	/// Interaction logic for RebarSingleGroupView.xaml
	/// </summary>
	public partial class RebarSingleGroupView
	{
		public RebarSingleGroupView()
		{
            InitializeComponent();

            // Default grid settings are applied first so the two overrides below take precedence
            // if the defaults also set them.
            GridViewHelper.SetDefaultSettings(grid);

            grid.ShowGroupPanel = false;

            grid.CanUserFreezeColumns = false;
        }

        /// <summary>
        /// Opened event handler of Telerik context menu
        /// </summary>
        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var contextMenu = (Telerik.Windows.Controls.RadContextMenu)sender;
            var row = contextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow>();

            if (row != null)
			{
                // The selection is reset only when the row is not both selected and current.
                // Right-clicking a row that is already selected and current keeps any multi-row
                // selection intact.
                if (!row.IsSelected || !row.IsCurrent)
                {
                    grid.UnselectAll();

                    // select the clicked row
                    row.IsSelected = row.IsCurrent = true;
                }

                // The clicked cell is looked up only after a row was found, so right-clicking a
                // row area outside any cell leaves the current cell unchanged.
                var cell = contextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewCell>();

                if (cell != null)
                {
                    // make the clicked cell current
                    cell.IsCurrent = true;
                }
            }
            else
            {
                // no row was clicked, close the menu
                contextMenu.IsOpen = false;
            }
        }

        private void RadContextMenu_ItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // The row is looked up again from the menu. A missing row, or a DataContext that is
            // not a LoadOnLineViewModel, leaves vm null, so the click does nothing.
            Telerik.Windows.Controls.GridView.GridViewRow row =
            ((Telerik.Windows.Controls.RadContextMenu)sender).GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow>();
            var menuItem = e.OriginalSource as Telerik.Windows.Controls.RadMenuItem;

            PrideZa.SMember.ViewModels.Structure.LoadOnLineViewModel vm =
            ((row != null) ? row.DataContext : null)
            as PrideZa.SMember.ViewModels.Structure.LoadOnLineViewModel;

            if (vm != null)
            {
                // Items without a Tag are ignored. Tags are compared case-sensitively, unmatched
                // tags do nothing, and each command runs with a null parameter only if CanExecute
                // allows it.
                if (menuItem.Tag != null)
                {
                    string tagString = menuItem.Tag.ToString();

                    if (tagString == "_buttonNew")
                    {
                        if (vm.NewCommand.CanExecute(null))
                            vm.NewCommand.Execute(null);
                        return;
                    }

                    if (tagString == "_buttonDelete")
                    {
                        if (vm.DeleteCommand.CanExecute(null))
                            vm.DeleteCommand.Execute(null);
                        return;
                    }

                    if (tagString == "_buttonClearAll")
                    {
                        if (vm.ClearAllCommand.CanExecute(null))
                            vm.ClearAllCommand.Execute(null);
                        return;
                    }
                }
            }
        }
    }
}
