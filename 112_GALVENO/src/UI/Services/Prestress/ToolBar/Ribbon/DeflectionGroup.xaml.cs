using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for DeflectionGroup.xaml
	/// </summary>
	public partial class DeflectionGroup : RibbonGroupBox
	{
		/// <summary>
		/// Deflection ribbon group; all content and bindings come from its XAML.
		/// </summary>
		public DeflectionGroup()
		{
			InitializeComponent();
		}


	}
}
