/*
 * Code-behind for a view with two Telerik tree views. The selection in treeView is copied into the
 * view model's ImportedItems, and the selection in treeView2, whose items source holds
 * ResultClassItem groups, is copied into UsedItems. Selecting in one tree empties the other list.
 * Changes to either property are written back into that tree's selection. Drops onto treeView2 add
 * dragged load cases and combinations to the target group through the view model, skip names the
 * group already has, and then re-sort the group. On load, the hosting MetroDialogWindow is resized
 * once and then held at that size.
 */
using GALVENO.UI.Common.Dialogs.Metro;
using PrideZa.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.Controls.TreeView;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using DragEventHandler = Telerik.Windows.DragDrop.DragEventHandler;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;

namespace PrideZa.Views
{
  public partial class LoadConfigurator : UserControl
  {
    public LoadConfigurator()
    {
      InitializeComponent();

      // Passing true registers these handlers even for events that the tree view has already
      // marked handled, so the custom drop logic still runs after RadTreeView's own processing.
      this.treeView2.AddHandler(DragDropManager.DropEvent, new DragEventHandler(OnDragDrop), true);
      this.treeView2.AddHandler(DragDropManager.DragOverEvent, new DragEventHandler(OnDragEnter), true);

      // The view model is subscribed only if DataContext is already a LoadConfiguratorViewModel
      // when the control is constructed.
      if (this.DataContext is LoadConfiguratorViewModel vm)
      {
        vm.PropertyChanged += OnViewModelPropertyChanged;
      }
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(LoadConfiguratorViewModel.ImportedItems))
      {
        if (sender is LoadConfiguratorViewModel viewModel)
        {
          if (viewModel.ImportedItems != null )
          {
            // The SelectionChanged handler is detached while the selection is rebuilt. Each Add
            // would otherwise raise it, write the partial selection back into ImportedItems and
            // replace UsedItems.
            this.treeView.SelectionChanged -= this.importedItemsTreeView_SelectionChanged;
            this.treeView.SelectedItems.Clear();
            foreach (var item in viewModel.ImportedItems)
            {
              this.treeView.SelectedItems.Add(item);
            }
            this.treeView.SelectionChanged += this.importedItemsTreeView_SelectionChanged;
          }
        }
      }
      else if (e.PropertyName == nameof(LoadConfiguratorViewModel.UsedItems))
      {
        if (sender is LoadConfiguratorViewModel loadConfigData)
        {
          if(loadConfigData.UsedItems != null )
          {
            // This mirrors the ImportedItems branch for treeView2, with the same reason for
            // detaching usedItemsTreeView_SelectionChanged during the rebuild.
            this.treeView2.SelectionChanged -= this.usedItemsTreeView_SelectionChanged;
            this.treeView2.SelectedItems.Clear();
            foreach (var item in loadConfigData.UsedItems)
            {
              this.treeView2.SelectedItems.Add(item);
            }
            this.treeView2.SelectionChanged += this.usedItemsTreeView_SelectionChanged;
          }
        }
      }
    }

    private void LoadConfigurator_Loaded(object sender, RoutedEventArgs e)
    {
      MetroDialogWindow configuratorDialog = (sender as LoadConfigurator)?.Parent as MetroDialogWindow;
      if (configuratorDialog != null)
      {
        // The change is relative to the size the dialog took from its content. For example, an
        // actual size of 800 wide by 600 high becomes 700 wide by 680 high.
        configuratorDialog.Height = configuratorDialog.ActualHeight + 80;

        configuratorDialog.Width = configuratorDialog.ActualWidth - 100;

        // Switching to Manual stops the window from fitting itself to its content again and
        // undoing the explicit Height and Width.
        configuratorDialog.SizeToContent = SizeToContent.Manual;
      }
    }

    
    private void OnDragDrop(object sender, DragEventArgs e)
    {
      var options = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
      if (options == null)
      {
        return;
      }
   
      // The tree's own move or copy is suppressed, so items reach a group only through
      // AddItemToGroup and the view model.
      options.DropAction = DropAction.None;

      if (options.DragSourceItem != null)
      {
        if (options.DragSourceItem.ParentItem != null)
        {
          // Dragging a child of a group is ignored entirely, so only items from outside the groups
          // can be dropped.
          if ((options.DragSourceItem.ParentItem.Item as ResultClassItem) != null)
          {
            return;
          }
        }
      }

      // If there is no target, or the drop is inside a load case or combination, the items go to
      // that target's parent group. With a null target there is no group, so nothing is added.
      // This branch returns before the re-sort below.
      if (options.DropTargetItem == null || (options.DropPosition == DropPosition.Inside && (options.DropTargetItem.Item as LoadCaseItem != null || options.DropTargetItem.Item as CombinationItem != null )))
      {
        var prntGrp = (options.DropTargetItem?.ParentItem?.Item as ResultClassItem);
        if (prntGrp != null)
        {
          foreach (var dropItem in options.DraggedItems)
          {
            // A dragged group aborts the rest of the drop. Items processed before it stay added.
            if (dropItem is ResultClassItem)
            {
              return;
            }

            string nm = (dropItem as LoadCaseItem)?.Name ?? (dropItem as CombinationItem)?.Name;
            AddItemToGroup(prntGrp, nm, dropItem);
          }
        }

        return;
      }
      foreach (var dropItem in options.DraggedItems)
      {
        if (dropItem is ResultClassItem)
        {
          return;
        }

        string nm = (dropItem as LoadCaseItem)?.Name ?? (dropItem as CombinationNewObj)?.Name;

        // A target that has a parent is a child item, so its parent group receives the item. A
        // target without a parent must itself be the group.
        if (options.DropTargetItem.ParentItem != null)
        {
          ResultClassItem prntGrp = options.DropTargetItem.ParentItem.Item as ResultClassItem;
          if (prntGrp!= null)
          {
            AddItemToGroup(prntGrp, nm, dropItem);
          }
        }
        else
        {
          ResultClassItem prntGrp = options.DropTargetItem.Item as ResultClassItem;
          if (prntGrp != null)
          {
            AddItemToGroup(prntGrp, nm, dropItem);
          }
        }
      }

      var sourceNode =this.treeView2.ItemsSource as ObservableCollection<ResultClassItem>;
      if (sourceNode != null)
      {
        foreach(var it in sourceNode)
        {
          // DropTargetItem is non-null here because the branch above returned for a null target.
          // Only the group that was dropped onto, or the group that contains the target, is
          // reordered.
          if ((options.DropTargetItem.ParentItem?.Item as ResultClassItem)?.Id == it.Id || (options.DropTargetItem.Item as ResultClassItem)?.Id == it.Id)
          {
            // Items are sorted by name, then re-added as load cases first and combination types
            // second. For example, C2 (combination), L1 and A3 (load cases) become A3, L1, C2.
            var orderedItems = it.Items.OrderBy(x => x.Name).ToList();
            it.Items.Clear();
            orderedItems.Where(x => x is LoadCaseItem).ToList().ForEach(x => it.Items.Add(x));
            orderedItems.Where(x => x is CombinationItem || x is CombinationNewObj || x is CombinationWithOutEditing).ToList().ForEach(x => it.Items.Add(x));
          }
        }
      }      
    }

    private void AddItemToGroup(ResultClassItem prntGrp, string name, object item)
    {
      bool itemFound = false;
      // Duplicates are detected by exact, case-sensitive Name match only. A null name matches an
      // existing item whose Name is also null.
      foreach(var outlineInfo  in prntGrp.Items)
      {
        if (outlineInfo.Name == name)
        {
          itemFound = true;
        }
      }

      if (!itemFound)
      {
        ((LoadConfiguratorViewModel)this.DataContext).AddToGroup(prntGrp, item);
      }
    }

    private void treeView2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      var tmp = e.OriginalSource as UIElement;
      if (tmp == null)
      {
        return;
      }

      // The walk goes up the visual tree from the clicked element to the enclosing
      // RadTreeViewItem. A click outside any item reaches the root and returns without notifying
      // the view model.
      tmp = VisualTreeHelper.GetParent(tmp) as UIElement;
      while (tmp != null && !(tmp is RadTreeViewItem))
      {
        tmp = VisualTreeHelper.GetParent(tmp) as UIElement;
      }

      if (tmp == null)
      {
        return;
      }

      var treeViewItemClicked = tmp as RadTreeViewItem;
      ((LoadConfiguratorViewModel)this.DataContext).OnUsedItemChanged(treeViewItemClicked);
    }


    private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
    {
      // UsedItems is first rebuilt from the current selection, which also empties ImportedItems.
      // The right-clicked item is then appended if missing, so the menu acts on it even when it is
      // not selected.
      UsedItemChanged(this.treeView2);
      RadTreeViewItem hitElement = this.radContextMenu.GetClickedElement<RadTreeViewItem>();
      if (hitElement != null)
      {
        if (this.treeView2.DataContext is LoadConfiguratorViewModel loadConfigData)
        {
          if (!loadConfigData.UsedItems.Contains(hitElement.Item))
          {
            loadConfigData.UsedItems.Add(hitElement.Item);
          }
        }
      }
    }


    private  void importedItemsTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      var senderView = sender as RadTreeView;
      if(senderView != null)
      {
        if (senderView.DataContext is LoadConfiguratorViewModel loadConfigData)
        {
          // New collections are assigned instead of modifying the existing ones. Each selection
          // change therefore replaces both lists, leaving only one tree's items populated.
          loadConfigData.ImportedItems = new ObservableCollection<object>(senderView.SelectedItems.ToList());
          loadConfigData.UsedItems = new ObservableCollection<object>();
        }
      }
    }

    private void usedItemsTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      var senderView = sender as RadTreeView;
      if(senderView != null )
      {
        UsedItemChanged(senderView);
      }
    }

    private static void  UsedItemChanged(RadTreeView treeView)
    {
      if (treeView.DataContext is LoadConfiguratorViewModel loadConfigData)
      {
        // This is shared by the selection handler and the context menu. Fresh collections are
        // assigned, so an ImportedItems subscriber sees a property change rather than item
        // changes.
        loadConfigData.UsedItems = new ObservableCollection<object>(treeView.SelectedItems.ToList());
        loadConfigData.ImportedItems = new ObservableCollection<object>();
      }
    }

  }
}
