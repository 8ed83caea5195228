/*
 * A custom property-grid editor whose constructor builds the XAML content and whose SetFocus, the
 * ICustomPGEditorControl member, hands keyboard focus to the child element typeA through FocusWPF.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls.GridLib;
    using SyneLin.Controls.PropertyGrid.Editors;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StirrupEndTypeControlACI.xaml
    /// </summary>
    public partial class StirrupEndTypeControlACI : UserControl, ICustomPGEditorControl
    {
        public StirrupEndTypeControlACI()
        {
            this.InitializeComponent();
        }

        public void SetFocus()
        {
            this.typeA.FocusWPF();
        }
    }
}
