using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Project
{
	/// <summary>
	/// Interaction logic for SteelProjectDataControl.xaml
	/// </summary>
	public partial class SteelProjectDataControl : UserControl
	{
		public SteelProjectDataControl()
		{
			// Loads the XAML; the five check boxes are null until this call returns.
			this.InitializeComponent();
		}
	}
}
