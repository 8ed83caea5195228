using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO.UI.StructModel;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Sorts a list view by the column whose header is clicked, as 023's beam list does: the
	/// header's Tag names the property sorted by; a new column starts ascending and a second click
	/// on the same column turns the direction; the clicked header shows the sort arrow. A header
	/// without a Tag only clears the sort.
	/// </summary>
	public class SortListViewHelper
	{
		private GridViewColumnHeader lastHeader;

		private ListSortDirection lastDirection = ListSortDirection.Ascending;

		private SortAdorner adorner;

		/// <summary>Sorts <paramref name="items"/> by the clicked header's column.</summary>
		public void SortClick(GridViewColumnHeader header, ItemCollection items)
		{
			if (header == null || items == null)
			{
				return;
			}

			ListSortDirection direction = header != lastHeader || lastDirection == ListSortDirection.Descending
				? ListSortDirection.Ascending
				: ListSortDirection.Descending;

			RemoveAdorner();
			items.SortDescriptions.Clear();
			string path = header.Tag as string;
			if (!string.IsNullOrEmpty(path))
			{
				AdornerLayer layer = AdornerLayer.GetAdornerLayer(header);
				if (layer != null)
				{
					adorner = new SortAdorner(header, direction);
					layer.Add(adorner);
				}

				items.SortDescriptions.Add(new SortDescription(path, direction));
			}

			lastHeader = header;
			lastDirection = direction;
		}

		/// <summary>Takes the sort arrow off its header and forgets the last sorted column.</summary>
		public void Reset()
		{
			RemoveAdorner();
			lastHeader = null;
			lastDirection = ListSortDirection.Ascending;
		}

		private void RemoveAdorner()
		{
			if (adorner != null && lastHeader != null)
			{
				AdornerLayer.GetAdornerLayer(lastHeader)?.Remove(adorner);
			}

			adorner = null;
		}
	}
}
