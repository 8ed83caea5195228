using System.Windows.Controls;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn.Commands;

/// <summary>
/// The side panel of the DXF save dialog: whether the plates' drawings get their dimensions, over the
/// dialog's <see cref="DxfSaveFileVM"/> (its data context).
/// </summary>
internal class DxfSaveFileDialog : UserControl
{
	public DxfSaveFileDialog()
	{
		var dimensions = new CheckBox { Content = nameof(SyneLin.LibraryDxf.DxfOutputSetupData.Dimensions), Margin = new System.Windows.Thickness(4) };
		dimensions.SetBinding(CheckBox.IsCheckedProperty, new Binding("Data.Dimensions") { Mode = BindingMode.TwoWay });
		Content = dimensions;
	}
}
