using System.Windows.Controls;

namespace PrideZa.Images
{
	/// <summary>
	/// Interaction logic for PresentationIcon.xaml
	/// </summary>
	public partial class PresentationIcon : UserControl
	{
		/// <summary>
		/// Loads the icon content instead of calling InitializeComponent directly.
		/// </summary>
		public PresentationIcon()
		{
			SybeZo.DiskScope.NavigateRegistry(this);
		}
	}
}
