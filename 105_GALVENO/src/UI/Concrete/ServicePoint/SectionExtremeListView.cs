using System.Windows.Controls;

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
	}
}
