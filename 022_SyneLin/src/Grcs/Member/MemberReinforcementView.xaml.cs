/*
 * Hosts the member reinforcement editor, bound to a view model handed in by the caller. On the
 * first Loaded after construction or after an Unloaded, it adjusts the tabs, removes one tab that
 * depends on the member type, and refreshes the scene. Unloaded clears the flag so this setup runs
 * again on the next Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.WsBase;
using SyneLin.WsLibCssService.Grcs;
using CI.Geometry2D;
using SyneLin.WsLibBlock2DService;

namespace SyneLin.Grcs.Member
{
	/// <summary>
	/// Interaction logic for MemberReinforcementView.xaml
	/// </summary>
	public partial class MemberReinforcementView : System.Windows.Controls.UserControl
	{
		private TaskMemberReinforcementVM myVM;
	    private bool bLoaded = false;
		public MemberReinforcementView(TaskMemberReinforcementVM vm)
		{
			myVM = vm;
			// DataContext is assigned before InitializeComponent, so the XAML bindings already see
			// the view model while the content is being built.
			DataContext = vm;
			this.InitializeComponent();
			this.Loaded += MemberReinforcementView_Loaded;
			this.Unloaded += MemberReinforcementView_Unloaded;
		}

		private void MemberReinforcementView_Loaded(object sender, RoutedEventArgs e)
		{
			if (!bLoaded) {
			    RadTabControlFix.FixTabs(tabControl, myVM);
				// The removal happens only when more than three tabs exist: Foundation and Slab
				// members lose the tab at index 1, and all other members lose the tab at index 3.
				if (tabControl.Items.Count > 3) {
					// for pilecaps
					if (myVM.Member.MemberType == GrcsMemberType.Foundation || myVM.Member.MemberType == GrcsMemberType.Slab) {
						tabControl.Items.RemoveAt(1);
					} else {
						tabControl.Items.RemoveAt(3);
					}
				}
				myVM.Scene.Refresh();
				bLoaded = true;
			}
		}

		private void MemberReinforcementView_Unloaded(object sender, RoutedEventArgs e)
		{
			if (bLoaded) {
				bLoaded = false;
			}
		}

	}
}
