/*
 * Code-behind for a Telerik ribbon group whose content is defined entirely in XAML; the
 * constructor only runs InitializeComponent to build it.
 */
using System.Windows;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.Controls;
using Telerik.Windows.Controls;
using SyneLin.WsBaseCore;

namespace SyneLin.Grcs.Member
{
	/// <summary>
	/// Interaction logic for MemberGroupCoverDrawing.xaml
	/// </summary>
	public partial class MemberGroupCoverDrawing : Telerik.Windows.Controls.RadRibbonGroup
    {
		public MemberGroupCoverDrawing()
		{
			this.InitializeComponent();
		}
	}
}
