using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Project
{
	/// <summary>
	/// Interaction logic for BasicProjectDataControl.xaml
	/// </summary>
	public partial class BasicProjectDataControl : UserControl
	{
		public BasicProjectDataControl()
		{
			// Loads the XAML grid; textBox1 to datePicker1 are null until this call returns.
			this.InitializeComponent();
		}
	}
}
