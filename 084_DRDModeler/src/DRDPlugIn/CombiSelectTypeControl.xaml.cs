/*
 * Property-grid editor control; SetFocus moves keyboard focus to the boolAsRadio element that
 * InitializeComponent builds from markup.
 */
namespace DRDModeler.DRDPlugIn {
    using SyneLin.Controls;
    using SyneLin.Controls.PropertyGrid.Editors;

    using Telerik.Windows.Controls;


    public partial class CombiSelectTypeControl : ICustomPGEditorControl {
        public CombiSelectTypeControl() {
            this.InitializeComponent();
        }

        public void SetFocus() {
            boolAsRadio.Focus();
        }
    }
}
