/*
 * Hosts the bond model grid and, outside design mode, hides two of its columns at runtime.
 */
namespace DRDModeler.DRDPlugIn.View.EN {
    using System.Windows;
    using System.Windows.Controls;
    using DRDesign = SyneLin.DRDesign;

    /// <summary>
    /// Interaction logic for BondModelTabControl.xaml
    /// </summary>
    public partial class BondModelTabControl : UserControl {
        public BondModelTabControl() {
            InitializeComponent();
            if (!DRDViewControlHelper.IsInDesignMode()) {
                // Index 9 is removed before index 4 so that the first removal does not shift the
                // position of the second.
                this.myBondModelGrid.Columns.RemoveAt(9);
                this.myBondModelGrid.Columns.RemoveAt(4);
            }
        }
    }
}
