using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for SLSDeflectionTypeControl.xaml
    /// </summary>
    public partial class SLSDeflectionTypeControl
    {
        public SLSDeflectionTypeControl()
        {
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for SLSModelGroup.xaml
    /// </summary>
    public partial class SLSModelGroup : RadRibbonGroup
    {
        public SLSModelGroup()
        {
            this.InitializeComponent();
        }
    }
}
