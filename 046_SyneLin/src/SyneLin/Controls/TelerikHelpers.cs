namespace SyneLin.Controls
{
    using System.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// The suite's common set-up of Telerik controls.
    /// </summary>
    public static class TelerikHelpers
    {
        /// <summary>
        /// Gives a grid the suite's plain look: no group panel, row indicator, filtering or column
        /// freezing.
        /// </summary>
        public static void DefaultGridViewSkin(RadGridView grid)
        {
            grid.ShowGroupPanel = false;
            grid.RowIndicatorVisibility = Visibility.Collapsed;
            grid.IsFilteringAllowed = false;
            grid.CanUserFreezeColumns = false;
        }

        /// <summary>
        /// Shows a view as the page of a backstage item when it is asked for (the connection
        /// application's name of <see cref="ShowActivity"/>).
        /// </summary>
        public static void ShowBackstageItemContentOnDemand(RadRibbonBackstageItem item, object view, string header, bool select)
        {
            item.ShowActivity(view, header, select);
        }

        /// <summary>
        /// Shows a view as the page of a backstage item, under the given header: the item stays open
        /// when clicked, and is selected when select is true.
        /// </summary>
        public static void ShowActivity(this RadRibbonBackstageItem item, object view, string header, bool select)
        {
            item.CloseOnClick = false;
            item.IsSelectable = true;
            item.Content = new HeaderedPanel { Header = header, Content = view };
            if (select)
            {
                item.IsSelected = true;
            }
        }
    }
}
