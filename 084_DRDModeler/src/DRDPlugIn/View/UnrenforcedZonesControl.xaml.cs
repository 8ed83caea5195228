/*
 * Code-behind for a user control whose constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View
{
  /// <summary>
  /// Interaction logic for UnrenforcedZonesControl.xaml
  /// </summary>
  public partial class UnrenforcedZonesControl : UserControl
  {
    public UnrenforcedZonesControl()
    {
      this.InitializeComponent();
    }
  }
}
