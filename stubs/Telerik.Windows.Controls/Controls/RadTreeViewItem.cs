// Stand-in for Telerik UI for WPF: an item of RadTreeView; it knows its data item,
// and raises EditStarted when it goes into edit mode and Edited when an edit ends without CancelEdit.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTreeViewItem : EditableHeaderedItemsControl
    {
        public static readonly RoutedEvent EditStartedEvent = EventManager.RegisterRoutedEvent(
            nameof(EditStarted), RoutingStrategy.Bubble, typeof(RadTreeViewItemEditedEventHandler), typeof(RadTreeViewItem));

        public static readonly RoutedEvent EditedEvent = EventManager.RegisterRoutedEvent(
            nameof(Edited), RoutingStrategy.Bubble, typeof(RadTreeViewItemEditedEventHandler), typeof(RadTreeViewItem));

        private bool cancelling;

        public event RadTreeViewItemEditedEventHandler EditStarted
        {
            add => AddHandler(EditStartedEvent, value);
            remove => RemoveHandler(EditStartedEvent, value);
        }

        public event RadTreeViewItemEditedEventHandler Edited
        {
            add => AddHandler(EditedEvent, value);
            remove => RemoveHandler(EditedEvent, value);
        }

        /// <summary>The data item this container shows (the item itself where it was added directly).</summary>
        public object Item => ItemsControl.ItemsControlFromItemContainer(this)?.ItemContainerGenerator.ItemFromContainer(this) is object item
            && item != DependencyProperty.UnsetValue ? item : this;

        public bool IsEditing => IsInEditMode;

        public bool CancelEdit()
        {
            if (!IsInEditMode)
                return false;
            cancelling = true;
            IsInEditMode = false;
            cancelling = false;
            return true;
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;

        protected override void OnIsInEditModeChanged(bool isInEditMode)
        {
            if (isInEditMode)
                RaiseEvent(new RadTreeViewItemEditedEventArgs(EditStartedEvent, this));
            else if (!cancelling)
                RaiseEvent(new RadTreeViewItemEditedEventArgs(EditedEvent, this));
        }
    }
}
