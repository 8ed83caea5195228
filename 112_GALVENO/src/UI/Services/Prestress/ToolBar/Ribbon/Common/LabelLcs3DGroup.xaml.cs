using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
	/// <summary>
	/// Interaction logic for LabelLcs3DGroup.xaml
	/// </summary>
	public partial class LabelLcs3DGroup : RibbonGroupBox
	{
		/// <summary>
		/// Group declared in LabelLcs3DGroup.xaml; the constructor only loads the markup.
		/// </summary>
		public LabelLcs3DGroup()
		{
			InitializeComponent();
		}
	}
}
