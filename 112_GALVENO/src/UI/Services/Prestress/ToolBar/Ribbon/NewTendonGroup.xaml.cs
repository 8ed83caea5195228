using Fluent;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for NewTendonGroup.xaml
	/// </summary>
	public partial class NewTendonGroup : RibbonGroupBox
	{
		/// <summary>
		/// New tendon ribbon group; all content and bindings come from its XAML.
		/// </summary>
		public NewTendonGroup()
		{
			InitializeComponent();
		}


	}
}
