/*
 * Code-behind for the CalculationAllGroup view; its constructor only runs InitializeComponent, so
 * the layout and bindings come from the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.DRDesign;
using DRDModeler;
using SyneLin.WsCommon;
using SyneLin.WsBase.Controls;
using SyneLin.WsLibCssService;
using SyneLin.ImportUI;
using SyneLin.WsLibCssClient.Constants;
using Telerik.Windows.Controls;
using PrideZa.WebBrowser;
using DRDModeler.PlugIn;

namespace DRDModeler.View
{
    public partial class CalculationAllGroup
    {
        public CalculationAllGroup()
        {
            InitializeComponent();
        }
    }
}
