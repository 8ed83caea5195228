/*
 * Hides and shows GridViewColumn instances through an IsVisible flag, which can be attached to any
 * column or set on this subclass, by collapsing the width to zero and restoring it later. The
 * change callback stores each column's width before hiding it, in one dictionary shared by all
 * columns, and reads that width back when the column is shown.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class GridViewColumnExt : GridViewColumn
    {
        private static Dictionary<GridViewColumn, double> originalColumnWidths = new Dictionary<GridViewColumn, double>();

        /// <summary>
        /// The default is true, so columns start visible and the callback runs only once the value
        /// changes.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsVisibleProperty =
            System.Windows.DependencyProperty.RegisterAttached(
            "IsVisible", typeof(bool),
            typeof(GridViewColumnExt), new System.Windows.UIPropertyMetadata(true, OnIsVisibleChanged));

        public static bool GetIsVisible(System.Windows.DependencyObject obj)
        {
            return (bool)obj.GetValue(IsVisibleProperty);
        }
        public static void SetIsVisible(System.Windows.DependencyObject obj, bool value)
        {
            obj.SetValue(IsVisibleProperty, value);
        }



        public bool IsVisible
        {
            get { return (bool)this.GetValue(IsVisibleProperty); }
            set { this.SetValue(IsVisibleProperty, value); }
        }

        private static void OnIsVisibleChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            GridViewColumn column = d as GridViewColumn;

            if (column == null)
                return;

            if (!GridViewColumnExt.GetIsVisible(column))
            {
                // Before hiding the column save its original width
                originalColumnWidths[column] = column.Width;

                column.Width = 0.0;
            }
            else
            {
                // The width is restored only if it is still zero: hiding a column 120 wide stores
                // 120 and sets 0, and showing it sets 120 again, but if the column is resized to
                // 50 while hidden, 50 is kept.
                if (column.Width == 0.0)
                {
                    column.Width = originalColumnWidths[column];
                }
            }
        }
    }
}
