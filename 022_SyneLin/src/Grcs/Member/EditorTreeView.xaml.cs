using SyneLin.Controls;

namespace SyneLin.Grcs.Member
{
    /// <summary>
    /// Interaction logic for EditorTreeView.xaml
    /// </summary>
    public partial class EditorTreeView : ModelItemsTreeView
    {
        /// <summary>
        /// All tree behaviour comes from ModelItemsTreeView; the XAML adds nothing.
        /// </summary>
        public EditorTreeView()
        {
            InitializeComponent();
        }
    }
}
