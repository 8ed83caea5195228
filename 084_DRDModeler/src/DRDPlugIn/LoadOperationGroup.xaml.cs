namespace DRDModeler.DRDPlugIn
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for LoadOperationGroup.xaml
    /// </summary>
    public partial class LoadOperationGroup : RadRibbonGroup
    {
        /// <summary>
        /// Ribbon group holding the display toggle buttons declared in XAML.
        /// </summary>
        public LoadOperationGroup()
        {
            this.InitializeComponent();
        }
    }
}
