using System.Windows;
using System.Windows.Controls;

using PrideZa.ViewModels;

namespace PrideZa.Views
{
	/// <summary>
	/// Interaction logic for DataView.xaml
	/// </summary>
	public partial class DataView : UserControl
	{
		/// <summary>
		/// Create view for display of check data 
		/// </summary>
		public DataView()
		{
			// Everything shown comes from the inherited DataContext; this view sets none of its
			// own.
			this.InitializeComponent();
		}
	}
}
