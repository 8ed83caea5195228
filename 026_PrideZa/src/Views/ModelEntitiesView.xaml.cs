using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using PrideZa.ViewModels;
using System.Windows;
using GALVENO.UI.Common.Helpers;
using SyneLin.Controls;

namespace PrideZa.Views
{
	/// <summary>
	/// Interaction logic for ModelEntitiesView.xaml
	/// </summary>
	public partial class ModelEntitiesView : UserControl
	{
		public ModelEntitiesView()
		{
			InitializeComponent();
			// DataContext is normally not yet inherited at this point, so the cast may give null;
			// the subscription is then made when the DataContext changes.
			DataContextChanged += OnDataContextChanged;
			var viewModel = DataContext as ModelEntitiesViewModel;
			if (viewModel != null)
			{
				if (viewModel.AvailableModelEntities != null)
				{
					viewModel.PropertyChanged += OnViewModelPropertyChanged;                    
				}
			}            
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var oldViewModel = e.OldValue as ModelEntitiesViewModel;
			if (oldViewModel != null) oldViewModel.PropertyChanged -= OnViewModelPropertyChanged;
			var newViewModel = e.NewValue as ModelEntitiesViewModel;
			if (newViewModel != null) newViewModel.PropertyChanged += OnViewModelPropertyChanged;
		}

		void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{            
			// Only a change of AvailableModelEntities resets the tree selection; other property
			// changes are ignored.
			if (e.PropertyName.Equals("AvailableModelEntities"))
			{
				var viewModel = sender as ModelEntitiesViewModel;
				if (viewModel != null)
				{
					if (viewModel.AvailableModelEntities != null)
					{
						// The handler is detached while the tree is refilled so that each Add does
						// not push a partial selection back into the view model; it is reattached
						// after the loop.
						modelItemsTree.SelectionChanged -= RadTreeView_SelectionChanged;
						// Every available entity ends up selected, replacing whatever the user had
						// selected before.
						modelItemsTree.SelectedItems.Clear();
						foreach (var item in viewModel.AvailableModelEntities)
						{
							modelItemsTree.SelectedItems.Add(item);
						}
						modelItemsTree.SelectionChanged += RadTreeView_SelectionChanged;
					}
				}
			}            
		}

		/// <summary>
		/// Calls if the data changes in Tree. It's required by two-way binding with MVVM.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RadTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var tree = sender as RadTreeView;
			if (tree != null)
			{
				ModelEntitiesViewModel viewModel = tree.DataContext as ModelEntitiesViewModel;
				if (viewModel != null)
				{
					// Set value to view model. It's due to communication with derived views.
					viewModel.SelectedItems =

						tree.SelectedItems.ToList();

				}
			}
		}

		// Add this solution for a bug in Telerik.
		// After successfuly editing, the ViewModel is not correctly changed.
		// When this tag|item is set as choosen, the ViewModel isn't updated.
		// This is alternative to traking OnFocus or similar.
		// https://www.telerik.com/forums/radtreeview-edit-event-order-when-confirming-edit
		private void RadTreeView_EditStarted(object sender, RadTreeViewItemEditedEventArgs e)
		{
			RadTreeViewItem item = e.OriginalSource as RadTreeViewItem;
			if (item.DataContext is ProjectGroup)
			{
				bool wasSelected = item.IsSelected;
			}
		}

		#region ClickedElement

		/// <summary>
		/// Change Context Menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RadTreeView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			UIElement element = e.OriginalSource as UIElement;
			if (element == null)
			{
				// A Run is not a UIElement, so its parent is used as the start of the walk.
				var run = e.OriginalSource as System.Windows.Documents.Run;
				if (run != null) element = run.Parent as UIElement;
				if (element == null) return;
			}

			// The click may land on a text part or border inside the item, so the walk goes up the
			// visual tree until the enclosing RadTreeViewItem is found.
			UIElement parent = VisualTreeHelper.GetParent(element) as UIElement;

			while (parent != null && !(parent is RadTreeViewItem)) parent = VisualTreeHelper.GetParent(parent) as UIElement;

			RadTreeViewItem item = parent as RadTreeViewItem;
			if (item != null)
			{
				// While the item is being renamed, a right click keeps the current selection.
				if (item.IsEditing == false)
				{
					ModelEntitiesViewModel viewModel = modelItemsTree.DataContext as ModelEntitiesViewModel;
					if (viewModel != null)
					{
						// Right click replaces the whole selection with the one clicked item
						// before its context menu opens.
						var selectedItems = new System.Collections.Generic.List<object>();
						selectedItems.Add(item.DataContext);
						viewModel.SelectedItems = selectedItems;
						item.Focus();
					}
				}
			}
		}

		private void ClickedElement_Edited(object sender, RadTreeViewItemEditedEventArgs e)
		{
			// Throws if the sender is not a tree item or its data is not a ProjectItem.
			CheckableNamedViewModel model = (sender as RadTreeViewItem).DataContext as ProjectItem;
			model.FinishNameEditng();
		}

		#endregion
	}
}
