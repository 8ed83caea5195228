using System.Windows;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation.Presenters.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for ProjectDataInfoGFRP.xaml
    /// </summary>
    public partial class ProjectDataInfoGFRP : UserControl
    {
        /// <summary>
        /// Control that shows the project, code and working life text blocks for GFRP settings.
        /// </summary>
        public ProjectDataInfoGFRP()
        {
            InitializeComponent();
        }
    }
}
