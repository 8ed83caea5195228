/*
 * Code-behind for a Telerik tree view that drives Prism navigation of "ContentRegion". Selecting a
 * node resolves it to a ProjectItem, refreshes connection data when a connection point was picked,
 * and shows DataView or ProjectItemsView; other handlers restrict drag-drop and inline editing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.DragDrop;
using PrideZa.Store.Commands.Api;
using PrideZa.ViewModels;
using PrideZa.Store.States;
using Prism.Regions;
using GALVENO.StructModel.Structure;

namespace PrideZa.Views
{
	/// <summary>
	///   Interaction logic for ContentView.xaml
	/// </summary>
	public partial class ContentView : UserControl
	{
		/// <summary>
		/// Injected through the constructor and used only to navigate on selection.
		/// </summary>
		private readonly IRegionManager regionManager;

		public ContentView(IRegionManager rm)
		{
			this.InitializeComponent();
			this.regionManager = rm;
		}

		private void OnDragOver(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
		{
			TreeViewDragDropOptions treeViewDragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
			// Forcing Inside means a dragged node can only become a child of the target, never a
			// sibling before or after it; the drag visual is refreshed so the cue matches.
			if (treeViewDragDropOptions != null && treeViewDragDropOptions.DropPosition != DropPosition.Inside)
			{
				treeViewDragDropOptions.DropPosition = DropPosition.Inside;
				treeViewDragDropOptions.UpdateDragVisual();
			}
		}
		
		private void RadTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems != null && e.AddedItems.Count > 0)
			{
				ProjectItem projectItem;
				// A connection point is mapped to its owning ProjectItem, and the model's
				// connection data is refreshed before navigation.
				if ((e.AddedItems[0] as IConnectionPoint) != null)
				{
					ProjectItem byConnectionPoint = ProjectItem.GetByConnectionPoint(e.AddedItems[0] as IConnectionPoint);					
					PrideZa.Model.RefreshConnectionData(byConnectionPoint, ProjectItem.InteractiveData(e.AddedItems[0] as IConnectionPoint));
					projectItem = byConnectionPoint;
				}
				else
				{
					projectItem = (e.AddedItems[0] as ProjectItem);
				}
				// Selections of any other kind stop here without navigating.
				if (projectItem == null)
				{
					return;
				}
				if (projectItem.ItemState == SelectedItemType.Current)
				{
					// First throws if no group in the tree is in the Current state; a child
					// matches when its Data equals the selected item.
					foreach (ProjectItem current in this.treeView.Items.OfType<ProjectGroup>().First<ProjectGroup>((ProjectGroup x) => x.ItemState == SelectedItemType.Current).FastEnumerateChildren<ProjectItem>())
					{
						if (object.Equals(current.Data, projectItem))
						{
							// Builds the path from ToString values, e.g. context "C", child "A"
							// and item "B" give "C/A/B".
							this.treeView.SelectItemByPath(string.Concat(new string[]
							{
								Api.CurrentSelectionContext,
								"/",
								current.ToString(),
								"/",
								projectItem.ToString()
							}));
							break;
						}
					}
				}
				// Items with data open DataView; all others open ProjectItemsView.
				regionManager.RequestNavigate("ContentRegion", projectItem.HasData ? "DataView" : "ProjectItemsView");
			}
		}

		private void RadTreeView_EditStarted(object sender, RadTreeViewItemEditedEventArgs e)
		{
			RadTreeViewItem radTreeViewItem = e.Source as RadTreeViewItem;
			// Groups can't be renamed in place; other items keep their edit.
			if (radTreeViewItem.Item is ProjectGroup)
			{
				bool flag = radTreeViewItem.CancelEdit();
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// The button's Tag must carry its tree item; expanding it shows the item's children.
			RadTreeViewItem radTreeViewItem = (e.Source as Button).Tag as RadTreeViewItem;
			radTreeViewItem.IsExpanded = true;
		}
	}
}
