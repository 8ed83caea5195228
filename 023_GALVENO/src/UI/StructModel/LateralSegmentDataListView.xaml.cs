/*
 * Code-behind for a ListView defined entirely in XAML; the constructor only loads the markup and
 * adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel {
    /// <summary>
    /// Interaction logic for LateralSegmentDataListView.xaml
    /// </summary>
    public partial class LateralSegmentDataListView: ListView {
        public LateralSegmentDataListView() {
            this.InitializeComponent();
        }
    }
}
