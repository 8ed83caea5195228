/*
 * A custom property-grid editor whose constructor builds the XAML content and whose SetFocus, the
 * ICustomPGEditorControl member, hands keyboard focus to the child element named inputLength
 * through FocusWPF.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls.GridLib;
    using SyneLin.Controls.PropertyGrid.Editors;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for InclinedReinfBarTypeControl.xaml
    /// </summary>
    public partial class InclinedReinfBarTypeControl : UserControl, ICustomPGEditorControl
    {
        public InclinedReinfBarTypeControl()
        {
            this.InitializeComponent();
        }

        public void SetFocus()
        {
            var res = this.inputLength.FocusWPF();
        }
    }
}
