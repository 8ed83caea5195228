/*
 * User control for check details; its code-behind only calls InitializeComponent to build the
 * XAML-defined content.
 */
using SyneLin.PlugIn.Framework;
using SyneLin.PlugIn.Framework.Controls;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn._04_Check.View
{
    public partial class CheckDetailControl : UserControl
    {
        public CheckDetailControl()
        {
            this.InitializeComponent();
        }
    }
}
