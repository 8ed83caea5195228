/*
 * Code-behind for the reinforcement layer view, plus two typed grid views for layer and bar view
 * models.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Grcs.Member;
using SyneLin.WsBase.Controls;

namespace SyneLin.Grcs.Member
{
	public partial class MemberReinfLayerView : UserControl
	{
		/// <summary>
		/// Tracks whether the control is loaded: Loaded sets it and Unloaded clears it, each
		/// guarded so repeated events change nothing.
		/// </summary>
		private bool bLoaded = false;
		public MemberReinfLayerView()
		{
			InitializeComponent();
			Loaded += MemberReinfLayerView_Loaded;
			Unloaded += MemberReinfLayerView_Unloaded;
		}
		private void MemberReinfLayerView_Loaded(object sender, RoutedEventArgs e)
		{
			if (!bLoaded)
			{
				bLoaded = true;
			}
		}
		private void MemberReinfLayerView_Unloaded(object sender, RoutedEventArgs e)
		{
			if (bLoaded)
			{
				bLoaded = false;
			}
		}
	}

	public class MemberReinfLayerGridView : DiGridView<MemberGrcsLongReinfLayerVM>
	{
		public MemberReinfLayerGridView()
		{
		}
	}

	public class MemberBarsGridView : DiGridView<MemberGrcsReinfBarVM>
	{
		public MemberBarsGridView()
		{
		}
	}
}
