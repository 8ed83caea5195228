/*
 * A ListView that scrolls a newly selected row into view and sorts its rows when a column header
 * is clicked. Repeated clicks on the same header flip the direction, and an adorner on that header
 * shows it. A library controller is exposed as an inheritable dependency property, so child
 * elements can read it.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Graph2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure1D;
using GALVENO.StructModel.StructureProperties;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// Interaction logic for BeamListView.xaml
	/// </summary>
	public partial class BeamListView : ListView
	{
		/// <summary>
		/// Last selection seen by the selection handler, so that scrolling happens only when the
		/// selection really changes.
		/// </summary>
		private object lastSelectedItem;
		private SortAdorner _CurAdorner = null;
		private GridViewColumnHeader _lastHeaderClicked = null;
		private ListSortDirection _lastDirection = ListSortDirection.Ascending;

		/// <summary>
		/// Reuses the existing LibraryController property for this type; the Inherits flag lets the
		/// value flow down to child elements.
		/// </summary>
		public static readonly DependencyProperty LibraryControllerProperty =
			  WpfModelItemHelper.LibraryControllerProperty.AddOwner(typeof(BeamListView), new FrameworkPropertyMetadata(
				  null, FrameworkPropertyMetadataOptions.Inherits));

		public BeamListView()
		{
			InitializeComponent();
		}

		public BeamListView(ILibraryController library)
		{
			this.LibraryController = library;
			InitializeComponent();
		}

		public ILibraryController LibraryController
		{
			get { return (ILibraryController)GetValue(LibraryControllerProperty); }
			set { SetValue(LibraryControllerProperty, value); }
		}

		private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ListView listView = sender as ListView;

			// The first selection is only remembered, without scrolling; a later change to a
			// different item scrolls it into view.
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
		}

		private void ListViewColumnHeader_Click(object sender, RoutedEventArgs e)
		{
			if (e.OriginalSource is GridViewColumnHeader headerClicked && headerClicked.Role != GridViewColumnHeaderRole.Padding)
			{
				ListSortDirection direction;
				// A new header starts ascending; clicking the same header again flips it, e.g.
				// Ascending, then Descending, then Ascending.
				if (headerClicked != _lastHeaderClicked)
				{
					direction = ListSortDirection.Ascending;
				}
				else
				{
					if (_lastDirection == ListSortDirection.Ascending)
					{
						direction = ListSortDirection.Descending;
					}
					else
					{
						direction = ListSortDirection.Ascending;
					}
				}

				// The header's Tag holds the property name to sort by; a header without a Tag
				// clears sorting and adds no arrow.
				string header = headerClicked.Tag as string;
				var listView = sender as ListView;
				if (listView != null)
				{
					if (_lastHeaderClicked != null && _CurAdorner != null)
					{
						AdornerLayer.GetAdornerLayer(_lastHeaderClicked).Remove(_CurAdorner);
					}
					// Only one sort key is kept at a time, so a sort on an earlier column is
					// dropped.
					listView.Items.SortDescriptions.Clear();
					if (header != null && header != string.Empty)
					{
						_CurAdorner = new SortAdorner(headerClicked, direction);
						AdornerLayer.GetAdornerLayer(headerClicked).Add(_CurAdorner);
						listView.Items.SortDescriptions.Add(new SortDescription(header, direction));
					}
				}
				_lastHeaderClicked = headerClicked;
				_lastDirection = direction;

			}
		}
	}
}
