using System.Windows.Controls;

namespace PrideZa.Images
{
	/// <summary>
	/// Interaction logic for UnitsIcon.xaml
	/// </summary>
	public partial class UnitsIcon : UserControl
	{
		/// <summary>
		/// Loads the icon content instead of calling InitializeComponent directly.
		/// </summary>
		public UnitsIcon()
		{
			SybeZo.PageDictionary.NavigateRegistry(this);
		}
	}
}
