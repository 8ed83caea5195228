using CssModeler.PlugIn;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using Telerik.Windows.Controls;
using Unity;

namespace CssModeler.PlugIn.View
{
    public partial class ViewSettingRibbonGroup : RadRibbonGroup
    {
        /// <summary>
        /// All of this group's content comes from its markup, which InitializeComponent loads here.
        /// </summary>
        public ViewSettingRibbonGroup()
        {
            InitializeComponent();
        }
    }
}
