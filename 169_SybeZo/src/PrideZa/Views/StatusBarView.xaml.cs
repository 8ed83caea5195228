using System.Windows.Controls;

namespace PrideZa.Views
{
	/// <summary>
	/// Interaction logic for StatusBarView.xaml
	/// </summary>
	public partial class StatusBarView : UserControl
	{
		/// <summary>
		/// Status bar view with no code-behind logic.
		/// </summary>
		public StatusBarView()
		{
			InitializeComponent();
		}
	}
}
