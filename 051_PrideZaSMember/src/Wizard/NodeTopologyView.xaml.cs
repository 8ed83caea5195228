/*
 * Code-behind for the node topology view; the constructor only loads the component defined in
 * XAML.
 */
using SyneLin.WsLibCssService;
using PrideZa.SMember;
using PrideZa.SMember.Wizard.ViewModels;
using PrideZa.SMember.Wizard.WizardModel;
using System.Windows.Controls;

namespace PrideZa.SMember.Wizard
{
	public partial class NodeTopologyView : UserControl
	{
		public NodeTopologyView()
		{
			InitializeComponent();
		}
	}
}
