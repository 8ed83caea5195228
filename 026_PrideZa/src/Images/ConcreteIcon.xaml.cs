/*
 * Code-behind for a WPF user control that only loads its XAML content.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class ConcreteIcon : UserControl
	{

		public ConcreteIcon()
		{
			InitializeComponent();
		}
	}
}
