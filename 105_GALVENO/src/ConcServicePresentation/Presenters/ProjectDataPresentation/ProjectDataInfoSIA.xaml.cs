/*
 * Code-behind for an SIA project data view that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public partial class ProjectDataInfoSIA : UserControl
    {
        public ProjectDataInfoSIA()
        {
            InitializeComponent();
        }
    }
}
