/*
 * Produces the detailed HTML report for one connection, taken from the editor's current connection
 * or from an item passed directly for multiconnection reports. When results are requested,
 * CreateHtml first runs any missing plastic analysis and, if asked for and available, buckling
 * analysis. It then builds a ConnItemReportModel and appends head, chapter header, detailed
 * output, closing markup and an explanation summary table into one string. Dispose only drops the
 * references the report holds.
 */
using System;
using System.Text;
using System.Web;
using CI.HelperTools;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin.Settings;
using SyneLin.Connections;
using SyneLin.OpenModel.Model;
using SyneLin.Editors;
using SyneLin.Common;
using SyneLin.WsLib;
using PrideZa.ReportTools;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.Models;
using System.Collections.Generic;
using PrideZa.Plugin;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class ConnDetailProtocol : WsReport<ReportSetupData>, IDisposable
    {
        private IConnectionEditor myEditor;
        private IUnitsProvider myUnitsProvider;
        private IConnEditorItem myDirectConnItem;
        /// <summary>
        /// Both constructors set this to null, so the ?. access in CreateHtml passes null cost
        /// settings to the detailed output.
        /// </summary>
        private readonly ICostEstimationService costEstimationService;

        /// <summary>
        /// Unity uses this constructor when it resolves the report, so container-created instances
        /// take the editor path.
        /// </summary>
        [InjectionConstructor]
        public ConnDetailProtocol(IUnitsProvider units, IConnectionEditor editor)
        {
            this.myEditor = editor;
            this.myUnitsProvider = units;
            this.costEstimationService = null;

        }

        /// <summary>
        /// Report for multiconnection - it can't use editor!
        /// </summary>
        public ConnDetailProtocol(IUnitsProvider units, IConnEditorItem direct)
        {
            // myEditor stays null here, which makes ActualConnItem and CreateHtml take the
            // direct-item branches.
            this.myDirectConnItem = direct;
            this.costEstimationService = null;
        }

        /// <summary>
        /// The editor wins when present. Its ActualConnection is read on every access, so the
        /// report follows the connection currently active in the editor.
        /// </summary>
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
            if (data.Results)
            {
                // Runs missing plastic analysis through the editor, so results exist before the
                // model is built. With the multiconnection constructor there is no editor, so the
                // connection item runs it itself.
                if (this.ActualConnItem.AnalysisResultsReadyAll() == false)
                {
                    if (this.myEditor != null)
                        this.myEditor.PlasticAnalysis(new BoolParam() { Value = false });
                    else
                        this.ActualConnItem.PlasticAnalysis(false, out _, this.CancellationTokenSrc.Token);
                }
                // Buckling runs only when results are requested, the setup asks for it, the item
                // reports it available, and its results are not all ready. As with plastic
                // analysis, the editor runs it when there is an editor.
                if (data.ResBuckling)
                {
                    if (this.ActualConnItem.GetBucklingAvailable())
                    {
                       if ( this.ActualConnItem.BucklingAnalysisResultsReadyAll() == false)
                       {
                          if (this.myEditor != null)
                             this.myEditor.StabilityAnalysis(new BoolParam() { Value = false }, null);
                          else
                             this.ActualConnItem.StabilityAnalysis(false, out _, this.CancellationTokenSrc.Token);
                       }
                    }
                }
            }

            var result = new StringBuilder();

            // body
            var model = new ConnItemReportModel(this.ActualConnItem, data, outputDir, true);
            // The model is initialized before any markup is written. The header name is read from
            // the item itself; for an item not implementing IConnectionDataRepository, the as cast
            // gives null and the member access then throws.
            model.InitializeModel();

            result.Append(ProtocolHelpersCs.WriteBeginHtml());
            result.Append(ProtocolHelpersCs.WriteHead(HttpUtility.HtmlEncode((this.ActualConnItem as IConnectionDataRepository).DataWs.HeaderData.Name), model.RequiredCulture, null));

            result.AppendLine("<body>");

            IList<ExplanationTableItem> explanationSummaryRows = new List<ExplanationTableItem>();

            // A new GUID makes the chapter header id different on every build of the report.
            String sidHeading3 = "ChapterHeader" + Guid.NewGuid().ToString();
            result.Append(ProtocolHelpersCs.WriteChapterHeader(3, HttpUtility.HtmlEncode((this.ActualConnItem as IConnectionDataRepository).DataWs.HeaderData.Name), sidHeading3, false, false, model.RequiredCulture));

            ConnectionReport.CreateDetailedOutput(costEstimationService?.CostSettings, result, model, explanationSummaryRows, false);

            result.AppendLine("</body>");
            result.Append(ProtocolHelpersCs.WriteEndHtml());
            // The model is disposed once the detailed output is written. The rows collected in
            // explanationSummaryRows during that output then feed the summary table appended last.
            model.Dispose();
            ConnectionReport.AddExplanationSummaryTable(explanationSummaryRows, result);
            return result.ToString();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the call from Dispose, with disposing true, does anything, and it simply clears the
        /// three references.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.myEditor = null;
                this.myUnitsProvider = null;
                this.myDirectConnItem = null;
            }
        }
    }
}
