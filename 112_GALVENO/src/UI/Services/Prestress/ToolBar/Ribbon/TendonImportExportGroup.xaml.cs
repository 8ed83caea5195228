using Fluent;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonImportExportGroup.xaml
	/// </summary>
	public partial class TendonImportExportGroup : RibbonGroupBox
	{
		/// <summary>
		/// Tendon import and export ribbon group; all content and bindings come from its XAML.
		/// </summary>
		public TendonImportExportGroup()
		{
			InitializeComponent();
		}


	}
}
