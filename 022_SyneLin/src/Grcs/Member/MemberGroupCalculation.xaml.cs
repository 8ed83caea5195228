/*
 * Code-behind for a Telerik ribbon group; the constructor only builds the group's XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.Controls;
using Telerik.Windows.Controls;

namespace SyneLin.Grcs.Member
{
	/// <summary>
	/// Interaction logic for MemberGroupCalculation.xaml
	/// </summary>
	public partial class MemberGroupCalculation : Telerik.Windows.Controls.RadRibbonGroup
    {
		public MemberGroupCalculation()
		{
			this.InitializeComponent();
		}
	}
}
