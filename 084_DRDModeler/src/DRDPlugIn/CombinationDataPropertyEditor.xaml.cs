/*
 * Property-grid editor control; SetFocus puts keyboard focus on the ruleString element built by
 * InitializeComponent.
 */
namespace DRDModeler.DRDPlugIn {
    using SyneLin.Controls;
    using SyneLin.Controls.PropertyGrid.Editors;


    public partial class CombinationDataPropertyEditor : ICustomPGEditorControl {
        public CombinationDataPropertyEditor() {
            this.InitializeComponent();
        }

        public void SetFocus() {
            ruleString.Focus();
        }
    }
}
