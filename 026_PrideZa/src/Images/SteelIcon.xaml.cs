/*
 * Code-behind for a WPF user control that builds its visuals from XAML.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class SteelIcon : UserControl
	{

		public SteelIcon()
		{
			InitializeComponent();
		}
	}
}
