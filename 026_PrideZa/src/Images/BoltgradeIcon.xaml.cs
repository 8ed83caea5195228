/*
 * Code-behind for a WPF user control; InitializeComponent builds its visuals from XAML.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class BoltgradeIcon : UserControl
	{

		public BoltgradeIcon()
		{
			InitializeComponent();
		}
	}
}
