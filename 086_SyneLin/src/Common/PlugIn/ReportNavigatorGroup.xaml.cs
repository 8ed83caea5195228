/*
 * Sets up the report navigator group: after loading its markup it takes its tooltip from the
 * resources and collapses the brief-on-page element unless the shared sub-application code equals
 * "pilo".
 */
using Fluent;
using SyneLin.Controls;
using SyneLin.WsBase;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Unity;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// Interaction logic for ReportNavigatorGroup.xaml
    /// </summary>
    public partial class ReportNavigatorGroup
    {
        public ReportNavigatorGroup()
        {           
            InitializeComponent();
            ToolTipService.SetToolTip(this, SyneLin.WsBase.Properties.Resources.ReportTT);
            if (SharedAppData.SubApp != "pilo")
                this.myBriefOnPage.Visibility = System.Windows.Visibility.Collapsed;
        }

    }
}
