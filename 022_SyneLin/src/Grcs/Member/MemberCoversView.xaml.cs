/*
 * Code-behind that switches between two edge grids according to a grouping check box.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Grcs.Member;

namespace SyneLin.Grcs.Member
{
	public partial class MemberCoversView : UserControl
	{
		public MemberCoversView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only CheckBox senders are expected; a checked box shows the base-edge grid, otherwise
		/// the all-edges grid shows, so one grid stays visible.
		/// </summary>
		private void GroupedEdges_Changed(object sender, RoutedEventArgs e)
		{
			var v = (sender as CheckBox).IsChecked;
			if (v.CastTo(false))
			{
				allEdgesGrid.Visibility = Visibility.Collapsed;
				baseEdgesGrid.Visibility = Visibility.Visible;
			}
			else
			{
				allEdgesGrid.Visibility = Visibility.Visible;
				baseEdgesGrid.Visibility = Visibility.Collapsed;
			}
		}
	}
}
