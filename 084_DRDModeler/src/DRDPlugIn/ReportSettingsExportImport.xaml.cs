using System.Windows;
using DRDesign;
using CI.BasicTypes;

using MaterialModel = SyneLin.DRDesignPresenter.Materials.MaterialModel;
using Telerik.Windows.Controls;
using PrideZa.WindowUtilities;
using SyneLin.WsCommon;
using SyneLin.OpenModel.DataInfo;

namespace DRDModeler.DRDPlugIn
{
    public partial class ReportSettingsExportImport : RadRibbonGroup
    {
        /// <summary>
        /// Ribbon group for report settings export and import; its buttons and handlers are not
        /// defined in this file.
        /// </summary>
        public ReportSettingsExportImport()
        {
            InitializeComponent();
        }
    }
}
