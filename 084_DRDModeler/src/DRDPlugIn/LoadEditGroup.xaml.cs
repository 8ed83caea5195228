/*
 * Ribbon group whose content comes from its markup via InitializeComponent.
 */
namespace DRDModeler.DRDPlugIn
{
    using Telerik.Windows.Controls;

    public partial class LoadEditGroup : RadRibbonGroup
    {
        public LoadEditGroup()
        {
            this.InitializeComponent();
        }
    }
}
