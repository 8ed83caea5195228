/*
 * Code-behind for the simple characteristics view, which the characteristics host shows when the
 * first component's material is concrete; its only constructor loads the XAML layout.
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
	/// Interaction logic for CssCharacteristicsSimpleControl.xaml
	/// </summary>
	public partial class CssCharacteristicsSimpleControl : System.Windows.Controls.UserControl
	{
		#region Public

		#region public CssCharacteristicsSimpleControl()
		public CssCharacteristicsSimpleControl()
		{
			InitializeComponent();
		}
		#endregion

		#endregion Public
	}
}
