/*
 * ListView defined entirely in XAML; the code only loads that markup and adds nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel {
    /// <summary>
    /// Interaction logic for LTBRestraintListView.xaml
    /// </summary>
    public partial class LTBRestraintListView: ListView {
        public LTBRestraintListView() {
            this.InitializeComponent();
        }
    }
}
