/*
 * Code-behind for another user control whose constructor just loads its XAML content through
 * InitializeComponent, with no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View
{
  /// <summary>
  /// Interaction logic for AuxiliaryReinfModelTensionStiff.xaml
  /// </summary>
  public partial class AuxiliaryReinfModelTensionStiffControl : UserControl
  {
    public AuxiliaryReinfModelTensionStiffControl()
    {
      this.InitializeComponent();
    }
  }
}
