/*
 * Code-behind for an ObjectPresentationControl subclass whose constructor only calls
 * InitializeComponent, leaving all content and bindings to its XAML.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for CodeENSlabSectionLoadControl.xaml
    /// </summary>
    public partial class CodeENSlabSectionLoadControl : ObjectPresentationControl
    {
        public CodeENSlabSectionLoadControl()
        {
            InitializeComponent();
        }
    }
}
