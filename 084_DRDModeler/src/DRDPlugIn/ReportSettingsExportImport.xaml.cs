/*
 * Code-behind for a Telerik ribbon group whose constructor only loads the content defined in its
 * XAML and adds no logic of its own.
 */
using System.Windows;
using CI.BasicTypes;

using Telerik.Windows.Controls;
using SyneLin.WsCommon;
using SyneLin.OpenModel.DataInfo;

namespace DRDModeler.DRDPlugIn
{
    public partial class ReportSettingsExportImport : RadRibbonGroup
    {
        public ReportSettingsExportImport()
        {
            InitializeComponent();
        }
    }
}
