using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The list of the selected section's extremes (the content of the data region's
	/// SectionExtremePresenter): its items are the extremes' view models, and more than one can be
	/// selected, so that the window deletes or copies the selected ones and the load tables write
	/// back into the extremes in their order.
	/// </summary>
	public class SectionExtremeListView : ListView
	{
		public SectionExtremeListView()
		{
			this.SelectionMode = SelectionMode.Extended;
		}

		private readonly SortListViewHelper sortHelper = new SortListViewHelper();

		/// <summary>Takes the sort arrows off the column headers, as SectionListView does, before the window sorts the list itself.</summary>
		internal void RemoveAdoners()
		{
			sortHelper.Reset();
		}
	}
}
