/*
 * Code-behind for a WPF control derived from ObjectPresentationControl; its sole behaviour is
 * calling InitializeComponent in the constructor to load the paired XAML markup.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for CodeENAnnexDutchStandardSectionLoadControl.xaml
    /// </summary>
    public partial class CodeENAnnexDutchStandardSectionLoadControl : ObjectPresentationControl
    {
        public CodeENAnnexDutchStandardSectionLoadControl()
        {
            InitializeComponent();
        }
    }
}
