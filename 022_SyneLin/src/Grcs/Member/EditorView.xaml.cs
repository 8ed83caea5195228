using System.Windows.Controls;

namespace SyneLin.Grcs.Member
{
    /// <summary>
    /// Interaction logic for EditorView.xaml
    /// </summary>
    public partial class DataView : UserControl
    {
        /// <summary>
        /// The XAML holds only an empty Grid, so nothing is shown.
        /// </summary>
        public DataView()
        {
            InitializeComponent();
        }
    }
}
