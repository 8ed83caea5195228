using System.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for NewProjectView.xaml
	/// </summary>
	public partial class NewProjectView : UserControl
	{
		/// <summary>
		/// New-project view with no code-behind logic.
		/// </summary>
		public NewProjectView()
		{
			InitializeComponent();
		}
	}
}
