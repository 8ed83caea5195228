/*
 * Code-behind for a ListView of sections that orders its rows by Section.Id when it loads, and
 * hands header clicks to a SortListViewHelper before adding Section.Id again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// Interaction logic for SectionListView.xaml
	/// </summary>
	public partial class SectionListView : ListView
	{
		private SortListViewHelper sortHelper = new SortListViewHelper();

		public SectionListView()
		{
			InitializeComponent();
		}

		internal void RemoveAdoners()
		{
			sortHelper.Reset();
		}

		private void SectionListView_Loaded(object sender, RoutedEventArgs e)
		{
			ItemCollection items = sectionListView.Items;
			items.SortDescriptions.Add(new SortDescription("Section.Id", ListSortDirection.Ascending));
			items.Refresh();
		}

		private void SortClick(object sender, RoutedEventArgs e)
		{
			ItemCollection items = sectionListView.Items;
			sortHelper.SortClick(sender as GridViewColumnHeader, items);
			// This is appended after the helper's sort, so Section.Id orders rows that the
			// helper's sort ranks as equal.
			items.SortDescriptions.Add(new SortDescription("Section.Id", ListSortDirection.Ascending));
			items.Refresh();
			// The click is marked as handled, so the routed event stops bubbling past this list.
			e.Handled = true;
		}

		private void ComboMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
			}
		}
	}
}
