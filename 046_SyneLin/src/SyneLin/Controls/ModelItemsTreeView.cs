namespace SyneLin.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Tree of a model's items: its context menus and the Delete key copy and delete the item they act on
    /// through CopyItem and DeleteItem, which a derived tree gives the model's commands.
    /// </summary>
    public class ModelItemsTreeView : RadTreeView
    {
        /// <summary>
        /// Copies the item; returns false when it cannot be copied.
        /// </summary>
        protected virtual bool CopyItem(object item)
        {
            return false;
        }

        /// <summary>
        /// Deletes the item; returns false when it cannot be deleted.
        /// </summary>
        protected virtual bool DeleteItem(object item)
        {
            return false;
        }

        /// <summary>
        /// Shows only the menu entries that fit the item the menu acts on: an entry whose Tag is a type
        /// (or a type's name) is shown for items of that type; an entry with no Tag is always shown.
        /// </summary>
        protected void FilterItemsByType(ItemsControl menu)
        {
            foreach (var entry in menu.Items)
            {
                if (entry is FrameworkElement element && element.Tag != null)
                {
                    var data = element.DataContext;
                    bool fits = element.Tag is Type type ? type.IsInstanceOfType(data) : data != null && data.GetType().Name == element.Tag.ToString();
                    element.Visibility = fits ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Copies the item of the menu entry clicked.
        /// </summary>
        protected void OnCopyItem(object sender, RadRoutedEventArgs e)
        {
            e.Handled = this.CopyItem((sender as FrameworkElement)?.DataContext);
        }

        /// <summary>
        /// Deletes the item of the menu entry clicked.
        /// </summary>
        protected void OnDeleteItem(object sender, RadRoutedEventArgs e)
        {
            e.Handled = this.DeleteItem((sender as FrameworkElement)?.DataContext);
        }

        /// <summary>
        /// The Delete key deletes the item of the tree item that has the focus.
        /// </summary>
        protected void OnRadTreeViewItemKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete && sender is FrameworkElement element)
            {
                e.Handled = this.DeleteItem(element.DataContext);
            }
        }
    }
}
