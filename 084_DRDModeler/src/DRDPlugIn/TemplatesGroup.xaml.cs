/*
 * Code-behind for a ribbon group whose layout comes from its XAML.
 */
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class TemplatesGroup : RadRibbonGroup
    {
        public TemplatesGroup()
        {
            InitializeComponent();            
        }
    }
}
