/*
 * WPF user control code-behind; the constructor loads the content declared in XAML.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class TargetIcon : UserControl
	{

		public TargetIcon()
		{
			InitializeComponent();
		}
	}
}
