/*
 * Code-behind for the ProjectDataInfoEN user control; its constructor only loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interakční logika pro ProjectDataInfoEN.xaml
    /// </summary>
    public partial class ProjectDataInfoEN : UserControl
    {
        public ProjectDataInfoEN()
        {
            InitializeComponent();
        }
    }
}
