using System.Windows;
using SyneLin.MprlClient.ViewModel;

namespace SyneLin.MprlClient
{
	/// <summary>
	/// The MPRL client dialog (its markup is not in the tree: a plain one). OK, or a double click on
	/// an element, closes it confirmed when an element is picked; Cancel closes it unconfirmed.
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			this.InitializeComponent();
		}

		private void OnOk(object sender, RoutedEventArgs e)
		{
			if ((this.DataContext as MainVM)?.SelectedElementHeader != null)
			{
				this.DialogResult = true;
			}
		}
	}
}
