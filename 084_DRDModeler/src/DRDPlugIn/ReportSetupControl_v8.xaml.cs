/*
 * Code-behind for a WPF user control that loads its XAML layout and exposes the element named
 * setupPart from that layout through a read-only property, so callers can reach the embedded setup
 * control.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.OpenModel.Drawing;
using SyneLin.Controls;
using SyneLin.WsBase.Controls;
using Telerik.Windows.Controls;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Interaction logic
  /// </summary>
  public partial class ReportSetupControl_v8 : System.Windows.Controls.UserControl
  {
    public ReportSetupControl_v8()
    {
      InitializeComponent();
    }

    public ControlForWrapper SetupControl
    {
      get { return setupPart; }
    }

  }
}
