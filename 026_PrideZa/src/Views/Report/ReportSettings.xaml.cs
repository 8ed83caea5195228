using System.Windows.Controls;

namespace PrideZa.Views.Report
{
	/// <summary>
	/// Interaction logic for ReportSettings.xaml
	/// </summary>
	public partial class ReportSettings : UserControl
	{
		/// <summary>
		/// InitializeComponent builds the settings pane declared in the XAML.
		/// </summary>
		public ReportSettings()
		{
			this.InitializeComponent();
		}
	}
}
