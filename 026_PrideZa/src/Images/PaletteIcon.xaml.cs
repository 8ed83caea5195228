/*
 * WPF user control code-behind; InitializeComponent loads the visual tree described in XAML.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class PaletteIcon : UserControl
	{

		public PaletteIcon()
		{
			InitializeComponent();
		}
	}
}
