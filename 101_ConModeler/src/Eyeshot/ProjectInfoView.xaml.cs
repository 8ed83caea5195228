using System.Windows;
using System.Windows.Controls;

namespace ConModeler.Eyeshot
{
    /// <summary>
    /// Interaction logic for ProjectInfoView.xaml
    /// </summary>
    public partial class ProjectInfoView : UserControl
    {
        /// <summary>
        /// The markup declares no content, so this control renders nothing.
        /// </summary>
        public ProjectInfoView()
        {
            InitializeComponent();
        }
    }
}
