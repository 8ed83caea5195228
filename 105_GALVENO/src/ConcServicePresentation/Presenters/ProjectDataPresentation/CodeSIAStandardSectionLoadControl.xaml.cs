/*
 * Code-behind for a WPF control derived from ObjectPresentationControl; its constructor does
 * nothing beyond InitializeComponent, which loads the XAML-defined content.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for CodeSIAStandardSectionLoadControl.xaml
    /// </summary>
    public partial class CodeSIAStandardSectionLoadControl : ObjectPresentationControl
    {
        public CodeSIAStandardSectionLoadControl()
        {
            InitializeComponent();
        }
    }
}
