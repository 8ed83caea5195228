/*
 * WPF user control code-behind; the constructor calls InitializeComponent to build its
 * XAML-defined visuals.
 */
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Images
{
	public partial class CrossSectionIcon : UserControl
	{

		public CrossSectionIcon()
		{
			InitializeComponent();
		}
	}
}
