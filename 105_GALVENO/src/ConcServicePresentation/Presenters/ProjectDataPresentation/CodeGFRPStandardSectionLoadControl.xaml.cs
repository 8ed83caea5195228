/*
 * Code-behind for a WPF control derived from ObjectPresentationControl; the constructor only calls
 * InitializeComponent to create the elements declared in XAML.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for CodeGFRPStandardSectionLoadControl.xaml
    /// </summary>
    public partial class CodeGFRPStandardSectionLoadControl : ObjectPresentationControl
    {
        public CodeGFRPStandardSectionLoadControl()
        {
            InitializeComponent();
        }
    }
}
