using System.Windows.Controls;

namespace PrideZa.Views
{
	/// <summary>
	/// Interaction logic for DataView.xaml
	/// </summary>
	public partial class DataView : UserControl
	{
		/// <summary>
		/// Hosts the detail view that is shown for items that have data.
		/// </summary>
		public DataView()
		{
			this.InitializeComponent();
		}
	}
}
