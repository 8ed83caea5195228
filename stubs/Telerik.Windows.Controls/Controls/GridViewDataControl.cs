// Stand-in for Telerik UI for WPF: the data part of a grid view. It keeps its columns, items and
// selection (WPF's multi-selector) and raises SelectionChanged with the added and removed items.
// It draws no rows or cells of its own.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class GridViewDataControl : MultiSelector
    {
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            nameof(SelectionMode), typeof(SelectionMode), typeof(GridViewDataControl),
            new PropertyMetadata(SelectionMode.Single, (d, e) => ((GridViewDataControl)d).CanSelectMultipleItems = (SelectionMode)e.NewValue != SelectionMode.Single));

        public GridViewDataControl()
        {
            CanSelectMultipleItems = false;
        }

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public event EventHandler<GridViewDeletingEventArgs> Deleting;

        public event EventHandler<GridViewDeletedEventArgs> Deleted;

        public event EventHandler<GridViewClipboardEventArgs> Pasting;

        public event EventHandler<RadRoutedEventArgs> Pasted;

        public event EventHandler<RowLoadedEventArgs> RowLoaded;

        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public GridViewSelectionUnit SelectionUnit { get; set; }

        public bool AutoGenerateColumns { get; set; } = true;

        public bool ShowGroupPanel { get; set; } = true;

        public bool AutoExpandGroups { get; set; }

        public bool IsFilteringAllowed { get; set; } = true;

        public bool CanUserFreezeColumns { get; set; } = true;

        public bool CanUserReorderColumns { get; set; } = true;

        public Visibility RowIndicatorVisibility { get; set; }

        public void ScrollIntoView(object item)
        {
            if (ItemContainerGenerator.ContainerFromItem(item) is FrameworkElement container)
                container.BringIntoView();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            var removed = e.RemovedItems.Cast<object>().ToList();
            var added = e.AddedItems.Cast<object>().ToList();
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(removed, added));
        }
    }
}
