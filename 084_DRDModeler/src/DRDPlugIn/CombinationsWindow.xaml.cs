/*
 * Window built around a CombinationsDataVM, set on itself and on combinationsControl;
 * CancelButtonIsEnabled hides the base member, returning true.
 */
namespace DRDModeler.DRDPlugIn {
    using SyneLin.Controls;

    public partial class CombinationsWindow : SimpleWindow {
        public CombinationsWindow(CombinationsDataVM vm) {
            this.DataContext = vm;
            this.InitializeComponent();
            combinationsControl.DataContext = vm;
        }

        public new bool CancelButtonIsEnabled { get { return true; } }
    }
}
