/*
 * Code-behind for a Telerik ribbon group declared in XAML; its constructor only loads that markup.
 */
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for ReportTypeGroup.xaml
    /// </summary>
    public partial class ReportTypeGroup : Telerik.Windows.Controls.RadRibbonGroup
    {
        public ReportTypeGroup()
        {
            InitializeComponent();
        }
    }
}
