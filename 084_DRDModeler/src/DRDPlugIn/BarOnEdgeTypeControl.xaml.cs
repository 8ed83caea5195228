/*
 * A custom property-grid editor whose constructor builds the XAML content and whose SetFocus, the
 * ICustomPGEditorControl member, hands keyboard focus to the child element named wholeLength
 * through FocusWPF.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls.GridLib;
    using SyneLin.Controls.PropertyGrid.Editors;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BarOnEdgeTypeControl.xaml
    /// </summary>
    public partial class BarOnEdgeTypeControl : UserControl, ICustomPGEditorControl
    {
        public BarOnEdgeTypeControl()
        {
            this.InitializeComponent();
        }

        public void SetFocus()
        {
            var res = this.wholeLength.FocusWPF();
        }
    }
}
