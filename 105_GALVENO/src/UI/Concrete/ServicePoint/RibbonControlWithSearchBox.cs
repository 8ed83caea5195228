/*
 * Wraps a RibbonControl in a user control and, once loaded, moves the search box below the
 * ribbon's title bar.
 */
using GALVENO.UI.Common;
using SyneLin.WsBase.Controls.Ws;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class RibbonControlWithSearchBox : UserControl
    {
        public RibbonControlWithSearchBox(UI.Common.DockController dockControler)
        {
            InitializeComponent();
            this.ribbon.Content = new RibbonControl(dockControler);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Reads TitleBar by reflection, public or not. If the property, its value or the
            // Control cast is missing, the margin stays as set in markup. Example: a title bar 30
            // high gives a top margin of 35 and a right margin of 40.
            PropertyInfo prop = typeof(RibbonControl).GetProperty("TitleBar", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if(prop != null)
            {
                object titleBar = prop.GetValue(this.ribbon.Content, null);
                if(titleBar != null)
                {
                    Control ctrl = titleBar as Control;
                    if(ctrl != null)
                    {
                        this.searchbox.Margin = new Thickness(0, ctrl.ActualHeight + 5, 40, 0);
                    }
                }
            }
        }
    }
}
