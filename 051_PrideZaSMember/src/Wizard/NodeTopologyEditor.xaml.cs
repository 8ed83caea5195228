/*
 * Code-behind for the node topology editor control; its only logic closes the myDropBtn drop-down
 * when the new-beam click handler runs.
 */
using CI.Common;
using PrideZa.SMember.Wizard.WizardModel;
using System.Windows.Controls;
using System.Windows;

namespace PrideZa.SMember.Wizard
{
	public partial class NodeTopologyEditor : UserControl
	{
		public NodeTopologyEditor()
		{
			InitializeComponent();
		}

		public void OnNewBeamClick(object sender, RoutedEventArgs e)
		{
			myDropBtn.IsOpen = false;
		}
	}
}
