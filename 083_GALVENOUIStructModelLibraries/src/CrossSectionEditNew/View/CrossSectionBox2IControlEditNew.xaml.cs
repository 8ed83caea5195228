/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.CrossSectionEditNew.View
{
	/// <summary>
	/// Interaction logic for CrossSectionBox2IControlEditNew.xaml
	/// </summary>
	public partial class CrossSectionBox2IControlEditNew : UserControl
	{
		public CrossSectionBox2IControlEditNew()
		{
			// Builds the visual tree from the XAML, so named elements exist only after this call.
			this.InitializeComponent();
		}
	}
}
