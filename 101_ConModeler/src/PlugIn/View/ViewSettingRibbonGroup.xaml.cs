using Telerik.Windows.Controls;

namespace ConModeler.PlugIn.View
{
	/// <summary>
	/// Interaction logic for ViewSettingRibbonGroup.xaml
	/// </summary>
	public partial class ViewSettingRibbonGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group with the stress points toggle button.
		/// </summary>
		public ViewSettingRibbonGroup()
		{
			InitializeComponent();
		}
	}
}
