using SyneLin.WsLibCssService.Grcs;
using SyneLin.Controls;
using System.Windows;
using Telerik.Windows.Controls;

namespace SyneLin.Grcs.Member
{
	/// <summary>
	/// Interaction logic for MemberGroupTemplateView.xaml
	/// </summary>
	public partial class MemberGroupTemplateView : Telerik.Windows.Controls.RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group with the template gallery, declared entirely in XAML.
		/// </summary>
		public MemberGroupTemplateView()
		{
			this.InitializeComponent();
		}
	}
}
