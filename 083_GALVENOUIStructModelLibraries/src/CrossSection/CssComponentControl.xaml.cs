/*
 * Code-behind for the view of one cross-section component, which keeps its material combo box on
 * the material held by the bound CssComponentViewModel.
 */
using System.Windows;
using System.Windows.Controls;

using CI.DataModel;
using CI.Geometry2D;

using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.Material;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	#region Public

	#region public partial class CssComponentControl : System.Windows.Controls.UserControl
	/// <summary>
	/// Interaction logic for CssComponentControl.xaml
	/// </summary>
	public partial class CssComponentControl : System.Windows.Controls.UserControl
	{
		#region public CssComponentControl()
		public CssComponentControl()
		{
			this.InitializeComponent();
		}
		#endregion

		#region private void Material_SelectionChanged(object sender, SelectionChangedEventArgs e)
		private void Material_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// On each selection change, this handler resets the combo box to the view model's
			// Material and marks the event handled so it stops here. With no data context, the
			// selection is left as chosen.
			if (this.DataContext != null)
			{
				((sender as ComboBox)).SelectedValue = (this.DataContext as CssComponentViewModel).Material;
				e.Handled = true;
			}
		}
		#endregion
	}
	#endregion
	#endregion Public
}
