/*
 * Code-behind for a Telerik ribbon group that only loads its XAML content.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class ReportSwitchGroup : RadRibbonGroup
    {
        public ReportSwitchGroup()
        {
            InitializeComponent();
        }
    }
}
