/*
 * Code-behind for a Telerik ribbon group whose content comes from XAML, and the constructor only
 * loads it.
 */
using SyneLin.Controls.PropertyGrid;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.PlugIn.View
{
    public partial class ViewSettingRibbonGroup : RadRibbonGroup
    {
        public ViewSettingRibbonGroup()
        {
            this.InitializeComponent();
        }

    }
}
