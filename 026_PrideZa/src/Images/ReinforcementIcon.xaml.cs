/*
 * WPF user control code-behind whose sole job is loading its XAML markup through
 * InitializeComponent.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class ReinforcementIcon : UserControl
	{

		public ReinforcementIcon()
		{
			InitializeComponent();
		}
	}
}
