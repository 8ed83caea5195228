/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for PartTypeSelectionPGEditor.xaml
    /// </summary>
    public partial class PartTypeSelectionPGEditor : UserControl
    {
        public PartTypeSelectionPGEditor()
        {
            InitializeComponent();
        }
    }
}
