// Stand-in for Telerik UI for WPF: a tree item whose header can be put in edit mode.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class EditableHeaderedItemsControl : TreeViewItem
    {
        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register(
            nameof(IsInEditMode), typeof(bool), typeof(EditableHeaderedItemsControl), new PropertyMetadata(false, OnIsInEditModeChanged));

        public bool IsInEditMode
        {
            get => (bool)GetValue(IsInEditModeProperty);
            set => SetValue(IsInEditModeProperty, value);
        }

        protected virtual void OnIsInEditModeChanged(bool isInEditMode) { }

        private static void OnIsInEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
            => ((EditableHeaderedItemsControl)d).OnIsInEditModeChanged((bool)e.NewValue);
    }
}
