/*
 * Code-behind for a property-grid editor control that loads its XAML and, through SetFocus, moves
 * keyboard focus to its grid.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for PlateWithSideControl.xaml
    /// </summary>
    public partial class PlateWithSideControl : UserControl, ICustomPGEditorControl
    {
        public PlateWithSideControl()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            grid.Focus();
        }
    }
}
