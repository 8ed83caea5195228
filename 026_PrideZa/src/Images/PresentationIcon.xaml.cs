/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class PresentationIcon : UserControl
	{

		public PresentationIcon()
		{
			InitializeComponent();
		}
	}
}
