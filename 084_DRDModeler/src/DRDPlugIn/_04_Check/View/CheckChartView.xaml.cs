/*
 * User control for the check chart; its code-behind only loads the XAML layout and adds no logic.
 */
using SyneLin.PlugIn.Framework;
using SyneLin.PlugIn.Framework.Controls;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn._04_Check.View
{
    public partial class CheckChartView : UserControl
    {
        public CheckChartView()
        {
            this.InitializeComponent();
        }
    }
}
