/*
 * WPF user control code-behind whose constructor loads the markup defined in XAML.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class BublIcon : UserControl
	{

		public BublIcon()
		{
			InitializeComponent();
		}
	}
}
