using Fluent;
using System.Windows;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for SettingsTab.xaml
	/// </summary>
	public partial class SettingsTab : RibbonTabItem
	{
		/// <summary>
		/// Settings ribbon tab; all content and bindings come from its XAML.
		/// </summary>
		public SettingsTab()
		{
			InitializeComponent();
		}


	}
}
