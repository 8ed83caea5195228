using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for MainGroupe.xaml
    /// </summary>
    public partial class MainGroupe : RadRibbonGroup
    {
        public MainGroupe()
        {
            // Loads the group's XAML contents; named controls are null before this runs.
            InitializeComponent();
        }


    }
}
