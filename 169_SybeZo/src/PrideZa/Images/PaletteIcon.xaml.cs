using System.Windows.Controls;

namespace PrideZa.Images
{
	/// <summary>
	/// Interaction logic for PaletteIcon.xaml
	/// </summary>
	public partial class PaletteIcon : UserControl
	{
		/// <summary>
		/// Loads the icon content instead of calling InitializeComponent directly.
		/// </summary>
		public PaletteIcon()
		{
			SybeZo.StreamConverter.NavigateRegistry(this);
		}
	}
}
