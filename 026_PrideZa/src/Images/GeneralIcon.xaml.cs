/*
 * Code-behind for a WPF user control whose content comes entirely from XAML.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class GeneralIcon : UserControl
	{

		public GeneralIcon()
		{
			InitializeComponent();
		}
	}
}
