using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for ResultsClassGroupBox.xaml
    /// </summary>
    public partial class ResultsClassGroupBox : RadRibbonGroup
    {
        public ResultsClassGroupBox()
        {
            // Builds this group from XAML; any code touching named children must follow.
            InitializeComponent();
        }
    }
}
