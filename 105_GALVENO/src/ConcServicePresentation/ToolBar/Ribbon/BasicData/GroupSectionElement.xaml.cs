/*
 * Code-behind for this ribbon group box; the constructor does no more than load the content
 * declared in its XAML markup.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using Fluent;
	using PrideZa.Translation;
	using GALVENO.UI.DataProvider;


	public partial class GroupSectionElement : RibbonGroupBox
	{
		public GroupSectionElement()
		{
			this.InitializeComponent();
		}
	}
}
