/*
 * Code-behind for a Telerik ribbon group that adds no logic beyond loading its XAML.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for CalculateGroupe.xaml
    /// </summary>
    public partial class CalculateGroupe : RadRibbonGroup
    {

        public CalculateGroupe()
        {
            // Builds the group's controls from the paired markup.
            InitializeComponent();
        }


    }
}
