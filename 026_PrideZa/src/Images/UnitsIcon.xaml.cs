/*
 * Code-behind for a WPF user control whose visuals InitializeComponent loads from XAML.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class UnitsIcon : UserControl
	{

		public UnitsIcon()
		{
			InitializeComponent();
		}
	}
}
