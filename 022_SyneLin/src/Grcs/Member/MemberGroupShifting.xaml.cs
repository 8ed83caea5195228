using System.Windows;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.Controls;
using Telerik.Windows.Controls;

namespace SyneLin.Grcs.Member
{
	/// <summary>
	/// Interaction logic for MemberGroupShifting.xaml
	/// </summary>
	public partial class MemberGroupShifting : Telerik.Windows.Controls.RadRibbonGroup
    {
		/// <summary>
		/// Ribbon group with the shift-origin drop-down, declared entirely in XAML.
		/// </summary>
		public MemberGroupShifting()
		{
			this.InitializeComponent();
		}
	}
}
