// Stand-in for Telerik UI for WPF: the data part of a grid view. It keeps its columns, items and
// selection (WPF's multi-selector), raises SelectionChanging and SelectionChanged with the added and
// removed items, and sorts and groups its items view by the sort and group descriptors it is given.
// It draws no rows or cells of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class GridViewDataControl : MultiSelector
    {
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            nameof(SelectionMode), typeof(SelectionMode), typeof(GridViewDataControl),
            new PropertyMetadata(SelectionMode.Single, (d, e) => ((GridViewDataControl)d).CanSelectMultipleItems = (SelectionMode)e.NewValue != SelectionMode.Single));

        public static readonly DependencyProperty RowDetailsTemplateProperty = DependencyProperty.Register(
            nameof(RowDetailsTemplate), typeof(DataTemplate), typeof(GridViewDataControl), new PropertyMetadata(null));

        private bool reverting;

        public GridViewDataControl()
        {
            CanSelectMultipleItems = false;
            SortDescriptors.CollectionChanged += (s, e) => ApplyDescriptors();
            GroupDescriptors.CollectionChanged += (s, e) => ApplyDescriptors();
        }

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

        public event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;

        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public event EventHandler<GridViewDeletingEventArgs> Deleting;

        public event EventHandler<GridViewDeletedEventArgs> Deleted;

        public event EventHandler<GridViewClipboardEventArgs> Pasting;

        public event EventHandler<RadRoutedEventArgs> Pasted;

        public event EventHandler<GridViewCellClipboardEventArgs> PastingCellClipboardContent;

        public event EventHandler<RowLoadedEventArgs> RowLoaded;

        public event EventHandler<GridViewRowDetailsEventArgs> LoadingRowDetails;

        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        public ObservableCollection<ISortDescriptor> SortDescriptors { get; } = new ObservableCollection<ISortDescriptor>();

        public ObservableCollection<IGroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<IGroupDescriptor>();

        public ObservableCollection<GridViewCell> SelectedCells { get; } = new ObservableCollection<GridViewCell>();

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

        public DataTemplate RowDetailsTemplate
        {
            get => (DataTemplate)GetValue(RowDetailsTemplateProperty);
            set => SetValue(RowDetailsTemplateProperty, value);
        }

        public GridViewSelectionUnit SelectionUnit { get; set; }

        public bool AutoGenerateColumns { get; set; } = true;

        public bool ShowGroupPanel { get; set; } = true;

        public bool AutoExpandGroups { get; set; }

        public bool IsFilteringAllowed { get; set; } = true;

        public bool CanUserFreezeColumns { get; set; } = true;

        public bool CanUserReorderColumns { get; set; } = true;

        public Visibility RowIndicatorVisibility { get; set; }

        /// <summary>Reads the items again from the source, sorted and grouped as the descriptors say.</summary>
        public void Rebind()
        {
            ApplyDescriptors();
            Items.Refresh();
        }

        /// <summary>Ends an edit; a grid that edits nothing in place has nothing to commit.</summary>
        public bool CommitEdit() => true;

        public void ScrollIntoView(object item)
        {
            if (ItemContainerGenerator.ContainerFromItem(item) is FrameworkElement container)
                container.BringIntoView();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ApplyDescriptors();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (reverting)
                return;
            var removed = e.RemovedItems.Cast<object>().ToList();
            var added = e.AddedItems.Cast<object>().ToList();
            var changing = new SelectionChangingEventArgs(removed, added);
            SelectionChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                reverting = true;
                if (CanSelectMultipleItems)
                {
                    foreach (object item in added)
                        SelectedItems.Remove(item);
                    foreach (object item in removed)
                        SelectedItems.Add(item);
                }
                else
                {
                    SelectedItem = removed.FirstOrDefault();
                }
                reverting = false;
                return;
            }
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(removed, added));
        }

        private void ApplyDescriptors()
        {
            if (CollectionViewSource.GetDefaultView(ItemsSource ?? Items) is ListCollectionView view)
                view.CustomSort = SortDescriptors.Count == 0 ? null : new DescriptorComparer(SortDescriptors.ToList());
            Items.GroupDescriptions.Clear();
            foreach (IGroupDescriptor descriptor in GroupDescriptors)
                Items.GroupDescriptions.Add(descriptor.CreateGroupDescription());
        }

        private sealed class DescriptorComparer : IComparer
        {
            private readonly IList<ISortDescriptor> descriptors;

            public DescriptorComparer(IList<ISortDescriptor> descriptors) { this.descriptors = descriptors; }

            public int Compare(object x, object y)
            {
                foreach (ISortDescriptor descriptor in descriptors)
                {
                    int result = descriptor.Compare(x, y);
                    if (result != 0)
                        return result;
                }
                return 0;
            }
        }
    }
}
