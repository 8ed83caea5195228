/*
 * Code-behind for an ObjectPresentationControl subclass whose constructor simply runs
 * InitializeComponent, so its appearance and bindings live in XAML.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for CodeSIASlabSectionLoadControl.xaml
    /// </summary>
    public partial class CodeSIASlabSectionLoadControl : ObjectPresentationControl
    {
        public CodeSIASlabSectionLoadControl()
        {
            InitializeComponent();
        }
    }
}
