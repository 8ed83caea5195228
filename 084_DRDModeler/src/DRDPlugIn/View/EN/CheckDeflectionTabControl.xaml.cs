/*
 * Hosts the deflection check grid and sets its check-value, delta and smile columns visible from
 * flags that the TaskCheckVM in DataContext reports.
 */
namespace DRDModeler.DRDPlugIn.View.EN {
  using System.Windows;
  using System.Windows.Controls;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.GridView;
  using GALVENO;
  using DRDesign = SyneLin.DRDesign;

  /// <summary>
  /// Interaction logic for CheckDeflectionTabControl.xaml
  /// </summary>
  public partial class CheckDeflectionTabControl : UserControl {

    public CheckDeflectionTabControl() {
      InitializeComponent();
      UpdateColumns();
    }
    /// <summary>
    /// If DataContext is not a TaskCheckVM, no visibility is changed and the columns stay as the
    /// XAML defines them.
    /// </summary>
    internal void UpdateColumns() {
      TaskCheckVM myVM = this.DataContext as TaskCheckVM;
      if (myVM != null) {
        bool vis1;
        bool vis2;
        myVM.GetECIEnvelopeLimitViews(out vis1, out vis2);
        this.deltaucheck.SetVisible(vis2);
        this.checkvalue.SetVisible(vis1);
        // The smile column shows when either of the two columns is visible.
        this.checkSmileCntr.SetVisible(vis1 || vis2);
      }        
    }
  }
}
