/*
 * A custom property-grid editor whose constructor builds the XAML content and whose SetFocus, the
 * ICustomPGEditorControl member, hands keyboard focus to the child element named typeC through
 * FocusWPF.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls.GridLib;
    using SyneLin.Controls.PropertyGrid.Editors;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LongReinfEndTypeControlACI.xaml
    /// </summary>
    public partial class LongReinfEndTypeControlACI : UserControl, ICustomPGEditorControl
    {
        public LongReinfEndTypeControlACI()
        {
            this.InitializeComponent();
        }

        public void SetFocus()
        {
            this.typeC.FocusWPF();
        }
    }
}
