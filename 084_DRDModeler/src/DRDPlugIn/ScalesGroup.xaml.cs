/*
 * Code-behind for a ribbon group whose content comes from its XAML.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class ScalesGroup : RadRibbonGroup
    {
        public ScalesGroup()
        {
            InitializeComponent();
        }
    }
}
