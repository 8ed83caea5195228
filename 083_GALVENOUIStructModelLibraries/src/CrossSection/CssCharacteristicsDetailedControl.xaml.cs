/*
 * Code-behind for the detailed characteristics view, which the characteristics host shows when the
 * first component's material is not concrete; the constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

using CI.DataModel;
using CI.Geometry2D;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Interaction logic for CssCharacteristicsDetailedControl.xaml
	/// </summary>
	public partial class CssCharacteristicsDetailedControl : System.Windows.Controls.UserControl
	{
		#region Public

		#region public CssCharacteristicsDetailedControl()
		public CssCharacteristicsDetailedControl()
		{
			InitializeComponent();
		}
		#endregion

		#endregion Public
	}
}
