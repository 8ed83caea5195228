/*
 * Code-behind for a Telerik ribbon group; its only work is loading the controls declared in XAML.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for CssDrawingGroupBox.xaml
    /// </summary>
    public partial class CssDrawingGroupeBox : RadRibbonGroup
    {
        public CssDrawingGroupeBox()
        {
            // Creates the markup-defined children before first display.
            InitializeComponent();
        }
    }
}
