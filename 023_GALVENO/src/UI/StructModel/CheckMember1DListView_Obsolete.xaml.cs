/*
 * A user control around a list view. A changed selection is scrolled into view and the event is
 * marked handled. When the data context changes, rows are sorted by RelativePosition unless a sort
 * already exists.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Graph2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure1D;
using GALVENO.StructModel.StructureProperties;
using GALVENO.UI.StructModel.Properties;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// Interaction logic for CheckMember1DListView_Obsolete.xaml
	/// </summary>
	public partial class CheckMember1DListView_Obsolete : UserControl
	{
		private object lastSelectedItem;
		public CheckMember1DListView_Obsolete()
		{
			InitializeComponent();
		}

		private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ListView listView = sender as ListView;

			if (lastSelectedItem == null)
			{
				lastSelectedItem = listView.SelectedItem;
			}
			else
			{
				if (listView.SelectedItem != lastSelectedItem)
				{
					lastSelectedItem = listView.SelectedItem;
					listView.ScrollIntoView(listView.SelectedItem);
				}
			}
			// Marking the event handled stops SelectionChanged from bubbling to containing
			// controls.
			e.Handled = true;
		}

		private void ListView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ListView listView = sender as ListView;
			if (listView.ItemsSource != null)
			{
				ICollectionView dataView = System.Windows.Data.CollectionViewSource.GetDefaultView(listView.ItemsSource);
				// An existing sort is kept, so a sort already set on this shared default view is
				// not overridden.
				if (dataView.SortDescriptions.Count == 0)
				{
					SortDescription sd = new SortDescription("RelativePosition", ListSortDirection.Ascending);
					dataView.SortDescriptions.Add(sd);
				}
				dataView.Refresh();
			}
		}
	}
}
