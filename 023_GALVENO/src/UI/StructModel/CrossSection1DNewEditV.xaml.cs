/*
 * Code-behind whose constructor only loads its XAML; StructModule maps this view to the
 * SteelMemberDataNewEditVM key.
 */
using PrideZa.BasicTypes;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// Interaction logic for CrossSection1DNewEditV.xaml
	/// </summary>
	public partial class SteelMemberDataNewEditV : UserControl
	{
		public SteelMemberDataNewEditV()
		{
			InitializeComponent();
		}
	}
}
