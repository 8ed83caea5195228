using System.Windows.Controls;

namespace LibrariesPresentationControler
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        /// <summary>
        /// Empty control; constructing it only loads its blank XAML grid.
        /// </summary>
        public UserControl1()
        {
            InitializeComponent();
        }
    }
}
