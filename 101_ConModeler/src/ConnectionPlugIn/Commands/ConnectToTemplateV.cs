/*
 * WPF ContextMenu, built from its markup by InitializeComponent, that ModifyMember opens as a
 * popup bound to ConnectToTemplateVM.
 */
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.Commands;

public partial class ConnectToTemplateV : ContextMenu
{
	public ConnectToTemplateV()
	{
		InitializeComponent();
	}
}
