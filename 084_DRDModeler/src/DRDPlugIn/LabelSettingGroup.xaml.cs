/*
 * Code-behind for a ribbon group built from XAML, with a menu item click handler that has an empty
 * body.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class LabelSettingGroup : RadRibbonGroup
    {
        public LabelSettingGroup()
        {
            InitializeComponent();
        }


        private void RadMenuItem_Click(object sender, RadRoutedEventArgs e)
        {
        }
    }
}
