/*
 * Code-behind for an ObjectPresentationControl subclass; construction only runs
 * InitializeComponent, so everything shown is defined in the paired XAML file.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for CodeENStandardSectionLoadControl.xaml
    /// </summary>
    public partial class CodeENStandardSectionLoadControl : ObjectPresentationControl
    {
        public CodeENStandardSectionLoadControl()
        {
            InitializeComponent();
        }
    }
}
