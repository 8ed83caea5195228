/*
 * Code-behind for a user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View
{
  /// <summary>
  /// Interaction logic for AuxiliaryReinfModelCackWidth.xaml
  /// </summary>
  public partial class AuxiliaryReinfModelCackWidthControl : UserControl
  {
    public AuxiliaryReinfModelCackWidthControl()
    {
      this.InitializeComponent();
    }
  }
}
