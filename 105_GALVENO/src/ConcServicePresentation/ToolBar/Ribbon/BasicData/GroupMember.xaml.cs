/*
 * Code-behind for this ribbon group box; the constructor only loads the content declared in its
 * XAML.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using Fluent;
	using GALVENO.UI.DataProvider;

	public partial class GroupMember : RibbonGroupBox
	{
		public GroupMember()
		{
			this.InitializeComponent();
		}
	}
}
