/*
 * A custom property-grid editor whose constructor builds the XAML content and whose SetFocus, the
 * ICustomPGEditorControl member, hands keyboard focus to the child element named no through
 * FocusWPF.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls.GridLib;
    using SyneLin.Controls.PropertyGrid.Editors;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BarEndExtendTypeDataControl.xaml
    /// </summary>
    public partial class BarEndExtendTypeDataControl : UserControl, ICustomPGEditorControl
    {
        public BarEndExtendTypeDataControl()
        {
            this.InitializeComponent();
        }

        public void SetFocus()
        {
            var res = this.no.FocusWPF();
        }
    }
}
