using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for PrestressGroupe.xaml
    /// </summary>
    public partial class PrestressGroupe : RadRibbonGroup
    {

        public PrestressGroupe()
        {
            // Creates the group's XAML items; named elements exist only after this returns.
            InitializeComponent();
        }
    }
}
