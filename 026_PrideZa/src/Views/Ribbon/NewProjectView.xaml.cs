using System.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for NewProjectView.xaml
	/// </summary>
	public partial class NewProjectView : UserControl
	{
		/// <summary>
		/// InitializeComponent builds the named text boxes and button from the XAML, so they are
		/// null until it has run.
		/// </summary>
		public NewProjectView()
		{
			this.InitializeComponent();
		}
	}
}
