/*
 * Hosts the crack width check grid, sets the value and smile columns visible from the TaskCheckVM
 * flags and always hides four other columns.
 */
namespace DRDModeler.DRDPlugIn.View.EN {
  using System.Windows;
  using System.Windows.Controls;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.GridView;
  using GALVENO;
  using DRDesign = SyneLin.DRDesign;

  /// <summary>
  /// Interaction logic for CrackWidthTabControl.xaml
  /// </summary>
  public partial class CrackWidthTabControl : UserControl {

    public CrackWidthTabControl() {
      InitializeComponent();
      UpdateColumns();
    }
    internal void UpdateColumns() {
      TaskCheckVM myVM = this.DataContext as TaskCheckVM;
      if (myVM != null) {
        bool vis1;
        bool vis2;
        // Only the first flag is used here; the second output is ignored.
        myVM.GetCrackWidthEnvelopeLimitViews(out vis1, out vis2);
        this.checkvaluest.SetVisible(vis1);
        this.checkSmileCntr.SetVisible(vis1); // pokud je aspon jeden viditelny musi tam byt i sloupec smile face
      }
      // These four columns are hidden on every call, even when DataContext is not a TaskCheckVM.
      this.wsttot.SetVisible(false);
      this.wst.SetVisible(false);
      this.wlt.SetVisible(false);
      this.checkvaluelt.SetVisible(false);
    }
  }
}
