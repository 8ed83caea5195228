/*
 * Code-behind for a Telerik ribbon group defined in XAML, whose constructor only loads that
 * markup.
 */
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using Telerik.Windows.Controls;

namespace DRDModeler.PlugIn.View
{
    public partial class MprlRibbonGroup : RadRibbonGroup
    {

        public MprlRibbonGroup() 
        {
            InitializeComponent();
        }
    }
}
