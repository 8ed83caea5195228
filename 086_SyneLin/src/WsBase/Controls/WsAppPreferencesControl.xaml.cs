using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace SyneLin.WsBase.Controls
{
	/// <summary>
	/// The view of the program's common preferences (<see cref="WsAppPreferencesVM"/>): the language, the
	/// unit system and the customer's logo.
	/// </summary>
	public partial class WsAppPreferencesControl : UserControl
	{
		public WsAppPreferencesControl()
		{
			InitializeComponent();
		}

		private void OnChooseLogo(object sender, RoutedEventArgs e)
		{
			var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif" };
			if (dialog.ShowDialog() == true && DataContext is WsAppPreferencesVM vm)
			{
				vm.NewCustLogo = dialog.FileName;
			}
		}
	}
}
