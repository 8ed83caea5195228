/*
 * Builds the one-page HTML report for a connection, chosen from the editor or a directly given
 * item as in the detailed report. The file also declares the serializable ReportStatusData that
 * carries a TypeReport. Unlike the detailed report, CreateHtml runs no analysis and passes false
 * to the report model. It writes the head and chapter header before initializing the model.
 */
using System;
using System.Linq;
using System.Text;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Web;
using PrideZa.ReportTools;
using SyneLin.WsLib;
using SyneLin.Settings;
using SyneLin.Connections;
using SyneLin.Editors;
using SyneLin.Common;
using CI.WorkServices.SourceStructure;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.Models;
using PrideZa.Plugin;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class ConnOnePageProtocol : WsReport<ReportSetupData>
    {
        private IConnectionEditor myEditor;
        private IUnitsProvider myUnitsProvider;
        private IConnEditorItem myDirectConnItem;

        [InjectionConstructor]
        public ConnOnePageProtocol(IUnitsProvider units, IConnectionEditor editor)
        {
            this.myEditor = editor;
            this.myUnitsProvider = units;
        }

        /// <summary>
        /// Report for multiconnection - it can't use editor!
        /// </summary>
        public ConnOnePageProtocol(IUnitsProvider units, IConnEditorItem direct)
        {
            // myEditor stays null, so ActualConnItem returns this item.
            this.myDirectConnItem = direct;
        }

        private IConnEditorItem ActualConnItem
        {
            get
            {
                if (this.myEditor != null)
                {
                    return this.myEditor.ActualConnection;
                }
                return this.myDirectConnItem;
            }
        }

        protected override string CreateHtml(string outputDir, ReportSetupData data)
        {
            var model = new ConnItemReportModel(this.ActualConnItem, data, outputDir, false);

            StringBuilder result = new StringBuilder();
            result.Append(ProtocolHelpersCs.WriteBeginHtml());
            result.Append(ProtocolHelpersCs.WriteHead(HttpUtility.HtmlEncode((this.ActualConnItem as IConnectionDataRepository).DataWs.HeaderData.Name), model.RequiredCulture, null));

            result.AppendLine("<body>");
            string sidHeading3 = "ChapterHeader" + Guid.NewGuid().ToString();
            result.Append(ProtocolHelpersCs.WriteChapterHeader(3, HttpUtility.HtmlEncode((this.ActualConnItem as IConnectionDataRepository).DataWs.HeaderData.Name), sidHeading3, false, false, model.RequiredCulture));

            // Initialization can come after the header markup because the name is read from the
            // connection item, not from the model.
            model.InitializeModel();
            ConnectionReport.CreateOnePageOutput(result, model);
            model.Dispose();

            result.AppendLine("</body>");
            result.Append(ProtocolHelpersCs.WriteEndHtml());
            return result.ToString();
        }
    }

    /// <summary>
    /// TypeReport is the only DataMember, so it is the only value the data contract serializer
    /// writes.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ReportStatusData
    {
        [System.Runtime.Serialization.DataMember]
        public TypeReport TypeReport { get; set; }
    }
}
