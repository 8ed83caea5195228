using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for SlicesGroup.xaml
	/// </summary>
	public partial class SlicesGroup : RibbonGroupBox
	{
		/// <summary>
		/// Slices ribbon group; all content and bindings come from its XAML.
		/// </summary>
		public SlicesGroup()
		{
			InitializeComponent();
		}


	}
}
