using System.Windows.Controls;

namespace PrideZa.Images
{
	/// <summary>
	/// Interaction logic for GeneralIcon.xaml
	/// </summary>
	public partial class GeneralIcon : UserControl
	{
		/// <summary>
		/// Loads the icon content instead of calling InitializeComponent directly.
		/// </summary>
		public GeneralIcon()
		{
			SybeZo.ActionEditor.NavigateRegistry(this);
		}
	}
}
