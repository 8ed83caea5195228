/*
 * Code-behind for a control derived from ObjectPresentationControl; its constructor builds the
 * XAML-declared content through InitializeComponent, which must run before any named element is
 * used.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services
{
	/// <summary>
	/// Interaction logic for ProtocolSettingsSteelSectionControl.xaml
	/// </summary>
	public partial class ProtocolSettingsSteelSectionControl : GALVENO.UI.Common.ObjectPresentationControl
	{
		public ProtocolSettingsSteelSectionControl()
		{
			InitializeComponent();
		}

		private void UnSelectAll_Click(object sender, RoutedEventArgs e)
		{
		}

		private void SelectAll_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
