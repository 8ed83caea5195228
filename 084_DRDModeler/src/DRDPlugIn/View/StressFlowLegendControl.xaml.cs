/*
 * Code-behind for a legend user control; the constructor only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View
{
  /// <summary>
  /// Interaction logic for StressFlowLegendControl.xaml
  /// </summary>
  public partial class StressFlowLegendControl : UserControl
  {
    public StressFlowLegendControl()
    {
      this.InitializeComponent();
    }
  }
}
