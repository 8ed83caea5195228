/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
    public partial class ProjectItemReportSetupBrief : UserControl
    {
        public ProjectItemReportSetupBrief()
        {
            InitializeComponent();
        }
    }
}
