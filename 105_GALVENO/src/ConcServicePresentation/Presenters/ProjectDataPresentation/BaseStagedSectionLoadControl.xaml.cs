/*
 * Code-behind for a WPF control derived from ObjectPresentationControl; its constructor just calls
 * InitializeComponent to build the visual tree its XAML declares.
 */
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for BaseStagedSectionLoadControl.xaml
    /// </summary>
    public partial class BaseStagedSectionLoadControl : ObjectPresentationControl
    {
        public BaseStagedSectionLoadControl()
        {
            InitializeComponent(); 
        }
    }
}
