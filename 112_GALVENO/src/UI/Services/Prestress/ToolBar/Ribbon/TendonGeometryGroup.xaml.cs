using Fluent;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonGeometryGroup.xaml
	/// </summary>
	public partial class TendonGeometryGroup : RibbonGroupBox
	{
		/// <summary>
		/// Tendon geometry ribbon group; all content and bindings come from its XAML.
		/// </summary>
		public TendonGeometryGroup()
		{
			InitializeComponent();
		}


	}
}
