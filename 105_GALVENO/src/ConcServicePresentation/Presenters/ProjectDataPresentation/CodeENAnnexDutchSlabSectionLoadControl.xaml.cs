/*
 * Code-behind for a WPF control derived from ObjectPresentationControl; the constructor only runs
 * InitializeComponent, so all layout and bindings come from the paired XAML.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for CodeENAnnexDutchSlabSectionLoadControl.xaml
    /// </summary>
    public partial class CodeENAnnexDutchSlabSectionLoadControl : ObjectPresentationControl
    {
        public CodeENAnnexDutchSlabSectionLoadControl()
        {
            InitializeComponent();
        }
    }
}
