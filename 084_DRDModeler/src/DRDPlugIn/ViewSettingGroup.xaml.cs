/*
 * Code-behind for a ribbon group built from XAML, with a drag-feedback handler that has an empty
 * body.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class ViewSettingGroup : RadRibbonGroup
    {
        
        public ViewSettingGroup()
        {
            InitializeComponent();            
        }

        private void bView1_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {

        }
    }
}
