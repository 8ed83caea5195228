/*
 * WPF user control with no logic of its own beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.CrossSectionEditNew.View
{
	/// <summary>
	/// Interaction logic for CrossSectionMassiveGeneralEditNew.xaml
	/// </summary>
	public partial class CrossSectionMassiveGeneralEditNew : UserControl
	{
		public CrossSectionMassiveGeneralEditNew()
		{
			// Creates the elements declared in the XAML; run it before touching any of them.
			this.InitializeComponent();
		}
	}
}
