// Stand-in for Telerik UI for WPF: a tree view of RadTreeViewItems whose SelectedItems follow the
// selected item and may be set too; each change raises SelectionChanged with the added and removed
// items. Where dragging is enabled, dragging an item starts a drag whose
// data holds TreeViewDragDropOptions, and a drag over an item sets the options' target and position.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.DragDrop;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using DragEventHandler = Telerik.Windows.DragDrop.DragEventHandler;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : System.Windows.Controls.TreeView
    {
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTreeView));

        public static readonly DependencyProperty IsDragDropEnabledProperty = DependencyProperty.Register(
            nameof(IsDragDropEnabled), typeof(bool), typeof(RadTreeView), new PropertyMetadata(false, OnIsDragDropEnabledChanged));

        private Point? pressPoint;
        private bool forwarding;
        private bool syncing;
        private List<object> selected = new List<object>();

        public RadTreeView()
        {
            SelectedItems.CollectionChanged += (s, e) =>
            {
                if (!syncing)
                    RaiseSelectionChanged();
            };
            AddHandler(DragDropManager.DragInitializeEvent, new DragInitializeEventHandler(OnDragInitialize));
            AddHandler(DragDropManager.DragOverEvent, new DragEventHandler(OnDragOver));
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public bool IsDragDropEnabled
        {
            get => (bool)GetValue(IsDragDropEnabledProperty);
            set => SetValue(IsDragDropEnabledProperty, value);
        }

        /// <summary>The content shown while the given items are dragged.</summary>
        protected virtual object CreateDragVisualContent(IList<object> draggedItems) => draggedItems.Count == 1 ? draggedItems[0] : draggedItems;

        /// <summary>Gives a drag from one of the items the data: TreeViewDragDropOptions for that item.</summary>
        protected virtual void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            RadTreeViewItem source = ItemAt(e.OriginalSource);
            if (source == null)
            {
                e.Cancel = true;
                return;
            }
            var dragged = new List<object> { source.Item };
            var data = DragDropPayloadManager.GeneratePayload();
            DragDropPayloadManager.SetData(data, TreeViewDragDropOptions.Key, new TreeViewDragDropOptions { DraggedItems = dragged, DragSourceItem = source });
            e.Data = data;
            e.DragVisual = CreateDragVisualContent(dragged);
        }

        /// <summary>Sets the item under the drag and where on it the items would land (top quarter before, bottom quarter after).</summary>
        protected virtual void OnDragOver(object sender, DragEventArgs e)
        {
            if (!(DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) is TreeViewDragDropOptions options))
                return;
            RadTreeViewItem target = ItemAt(e.OriginalSource);
            options.DropTargetItem = target;
            options.DropPosition = DropPosition.Inside;
            if (target != null && target.ActualHeight > 0)
            {
                double y = e.GetPosition(target).Y / target.ActualHeight;
                options.DropPosition = y < 0.25 ? DropPosition.Before : y > 0.75 ? DropPosition.After : DropPosition.Inside;
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            syncing = true;
            SelectedItems.Clear();
            if (e.NewValue != null)
                SelectedItems.Add(e.NewValue);
            syncing = false;
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            var removed = selected.Except(SelectedItems).ToList();
            var added = SelectedItems.Except(selected).ToList();
            selected = SelectedItems.ToList();
            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, removed, added));
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            pressPoint = e.GetPosition(this);
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (!IsDragDropEnabled || pressPoint == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            Vector moved = e.GetPosition(this) - pressPoint.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            pressPoint = null;
            DragDropManager.DoDragDrop(this, e.OriginalSource);
        }

        private static RadTreeViewItem ItemAt(object element)
        {
            var d = element as DependencyObject;
            while (d != null && !(d is RadTreeViewItem))
                d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
            return d as RadTreeViewItem;
        }

        private static void OnIsDragDropEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tree = (RadTreeView)d;
            if ((bool)e.NewValue && !tree.forwarding)
            {
                tree.forwarding = true;
                DragDropManager.Forward(tree);
            }
        }
    }
}
