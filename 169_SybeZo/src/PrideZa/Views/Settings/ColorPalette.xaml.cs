using System.Windows.Controls;

namespace PrideZa.Views.Settings
{
	/// <summary>
	/// Interaction logic for ColorPalette.xaml
	/// </summary>
	public partial class ColorPalette : UserControl
	{
		/// <summary>
		/// Colour palette view with no code-behind logic.
		/// </summary>
		public ColorPalette()
		{
			InitializeComponent();
		}
	}
}
