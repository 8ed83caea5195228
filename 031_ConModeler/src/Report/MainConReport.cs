/*
 * Builds the HTML report for a connection project and exports the project's bill-of-materials
 * drawings to DXF. CreateHtml starts a background task that writes the header/footer page, builds
 * the main page around a student or demo watermark, and passes the body to AppendHtml. AppendHtml
 * dispatches on the report type to the brief, one-page, detail or BOM builder. Each builder walks
 * the user's paragraph order or the connections chosen by GetConnectionListForReport, and it makes
 * each connection the actual item through ConnReportModel before writing it. The detail and
 * one-page builders keep the previously actual item in myOldConnItemId and restore it through
 * OnReportFinished.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Data;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport;
using CI.Common;
using CI.Common.CalculationControl;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin;
using SyneLin.Common;
using SyneLin.LibraryDxf;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using PrideZa.BasicsTypes;
using PrideZa.Common;
using PrideZa.ConnectionPlugIn;
using PrideZa.Diagnostics;
using PrideZa.Localization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Unity;

namespace ConModeler.Report;

public class MainConReport : WsReport<ConReportData>
{
    /// <summary>
    /// Holds the editor only when the injected IConnectionEditor is a ConnectionEditor, because the
    /// `as` cast gives null for any other type. Every builder then reads ActualConnectionId and the
    /// analysis methods from it.
    /// </summary>
    private ConnectionEditor myEditor;

    /// <summary>
    /// Resolves the telemetry reporter for each written item and is passed to the code-setup
    /// paragraph writer.
    /// </summary>
    private IUnityContainer myContainer;
    /// <summary>
    /// Stays null when no cost estimation service is registered. Callers then pass null cost
    /// settings through `?.`.
    /// </summary>
    private readonly ICostEstimationService costEstimationService;

    /// <summary>
    /// Holds the item that was actual before a detail or one-page report switched items. Guid.Empty
    /// means there is nothing to restore.
    /// </summary>
    private Guid myOldConnItemId = Guid.Empty;
    public MainConReport(IUnityContainer container, IConnectionEditor editor)
    {
        myContainer = container;
        myEditor = editor as ConnectionEditor;
        // The service is resolved only when registered, so the report still works in containers
        // that lack it.
        if (myContainer.IsRegistered<ICostEstimationService>())
        {
            costEstimationService = myContainer.Resolve<ICostEstimationService>();
        }
    }


    #region Public actions
    /// <summary>
    /// Lets the base class handle the action first, then adds the DXF export. Any other action name
    /// is left to the base alone.
    /// </summary>
    public override void InvokeAction(StringParam actionName, System.Object[] parameters)
    {
        base.InvokeAction(actionName, parameters);
        //export to DXF
        if (actionName.Value == "ExportBomDrawingsToDxf")
        {
            // The parameters must be ordered as serialized project data bytes, output directory,
            // then serialized DXF setup bytes, as ExportBomDrawingsToDxf reads them.
            ExportBomDrawingsToDxf(parameters);
        }

    }
    #endregion


    #region Overrides

    /// <summary>
    /// Renders the shared header/footer template and overwrites CombinedReportHeader.html in
    /// outputDir. It returns only the file name, so callers resolve the file relative to that
    /// directory.
    /// </summary>
    protected override string CreateHeaderFooterPage(string outputDir, IHeaderFooterViewModel headerFooterVM)
    {
        // Create HTML
        var helper = new HeaderFooterPage { Model = headerFooterVM, CustomPartInsideHead = DetailViewFactoryEN.LinksPartOfHeader() };
        string html = helper.TransformText();

        File.WriteAllText(Path.Combine(outputDir, "CombinedReportHeader.html"), html);

        return "CombinedReportHeader.html";
    }

    /// <summary>
    /// A BomOnly report has no HTML body, so it returns an empty string before any file or task is
    /// created.
    /// </summary>
    protected override string CreateHtml(string outputDir, ConReportData data)
    {
        if (data.TypeReport == TypeReport.BomOnly)
        {
            return string.Empty;
        }

        StringBuilder outHtml = new StringBuilder();

        // standard reports
        CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
        // The header/footer page is written on a separate task so it overlaps with building the
        // main page. The task is joined near the end of this method.
        var task = new Task(() =>
        {
            //set culture because it came from WS
            Thread.CurrentThread.CurrentUICulture = culture;
            // The header model takes author, name and number from the project data. The logo is
            // referenced by file name only.
            var model = new HeadeFooterViewModel
            {
                Author = data.MainData.ProjectData.Author,
                ProjectName = data.MainData.ProjectData.Name,
                ProjectNumber = data.MainData.ProjectData.Number,
                IdeaLogoFileName = "CustomerLogo.png",
            };

            // The returned file name is discarded here because the page is written to a fixed
            // name.
            CreateHeaderFooterPage(outputDir, model);
        });
        task.Start();

        //write main page
        outHtml.Append(ProtocolHelpersCs.WriteBeginHtml());
        // The head is written with the culture that the report data requests, not the thread's UI
        // culture that the background task uses.
        outHtml.Append(ProtocolHelpersCs.WriteHead("Joint Designer", new CultureInfo(data.RequiredCulture), DetailViewFactoryEN.LinksPartOfHeader()));


        outHtml.AppendLine("<body>");
        // Records whether a watermark div was opened, so that exactly one closing tag is written
        // after the body.
        var isAdded = false;
        // The student check comes first, so a student session gets the student watermark even when
        // the demo parameter is also set.
        if (data.MainData.IsStudent)
        {
            isAdded = true;
            outHtml.AppendLine("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
            outHtml.AppendLine("<div class='watermarked' title=\"     " + StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.StudentVersion) + " \" >");
        }
        else
        {
            // A demo watermark appears only when the application parameter exists and converts to
            // true. A missing key means no watermark.
            if (DE.Instance.Data.TryGetValue((int)ApplicationParameter.IsDemoVersion, out var demo) && Convert.ToBoolean(demo))
            {
                isAdded = true;
                outHtml.AppendLine("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
                outHtml.AppendLine("<div class='watermarked' title=\"     " + StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.TrialVersion) + " \" >");
            }
        }




        // The report content goes between the optional watermark div and the closing body tag.
        AppendHtml(outHtml, data, outputDir);


        if (isAdded)
        {
            outHtml.AppendLine("</div>");
        }

        outHtml.AppendLine("</body>");
        outHtml.Append(ProtocolHelpersCs.WriteEndHtml());

        string result = outHtml.ToString();
        ////----------------------- FORMATTING FOR CORRECT USAUGUE OF THE ENCODING -----------------------
        //HTML markup <, >, ", ' and & are handled in a special way in AngleSharp, thus we need to replace them all
        result = result.Replace("&quot;", "&#34;");
        // Named entities are turned into numeric references before the bare-ampersand pass. This
        // way "&amp;" becomes "&#38;" and is then kept as it is, because a '#' follows it.
        result = result.Replace("&amp;", "&#38;");
        result = result.Replace("&lt;", "&#60;");
        result = result.Replace("&gt;", "&#62;");
        //we have a lot of &#xxxx in the text, we need to replace only & - not &#xxxx
        ReplaceNonEncodedSymbols(ref result, '&', "&#38;");

        // The header/footer task is joined only after the main HTML is finished. If it has not
        // finished within five seconds, the report fails. A fault inside the task surfaces from
        // Wait as an AggregateException.
        if (task != null && !task.Wait(TimeSpan.FromSeconds(5)))
        {
            throw new InvalidOperationException("Creating header footer doc failed");
        }

        return result;
    }

    /// <summary>
    /// Rewrites mainStr in place, encoding each occurrence of symbol that does not start a numeric
    /// reference. For example, "a &amp; b &amp;#38; c" becomes "a &amp;#38; b &amp;#38; c".
    /// </summary>
    private void ReplaceNonEncodedSymbols(ref string mainStr, char symbol, string encodedValue)
    {
        // A string without the symbol is returned unchanged, which skips the
        // character-by-character rebuild.
        if (!mainStr.Contains(symbol))
        {
            return;
        }

        // The string is rebuilt from a copy of its characters, so the loop's lookahead reads the
        // original text, not the partly encoded result.
        char[] allChars = mainStr.ToCharArray();
        mainStr = string.Empty;
        for (int i = 0; i < allChars.Length; i++)
        {
            // An ampersand is left as is only when the very next character is '#', so existing
            // numeric references such as "&#38;" survive. A named entity like "&nbsp;" has no '#'
            // and becomes "&#38;nbsp;". A trailing '&' at the end of the string is also encoded.
            if (allChars[i] == symbol && (i + 1 >= allChars.Length || allChars[i + 1] != '#'))
            {
                mainStr += encodedValue;
            }
            else
            {
                mainStr += allChars[i].ToString();
            }
        }
    }

    /// <summary>
    /// Runs the chosen report builder under a status object that is tied to the report's
    /// cancellation source. Its token is handed to the builders so that a cancel stops them between
    /// items.
    /// </summary>
    private void AppendHtml(StringBuilder outHtml, ConReportData data, string outputDir)
    {
        var startCalculation = new CalulationStatusImpl(CancellationTokenSrc);
        //no progress bar - no progress started....
        startCalculation.Total = 1;
        var token = startCalculation.Cancellation.Token;
        try
        {
            // BomOnly and unknown types add nothing. CreateHtml has already returned early for
            // BomOnly.
            switch (data.TypeReport)
            {
                case TypeReport.Brief:
                    CreateBriefReport(outHtml, data, outputDir, token);
                    break;

                case TypeReport.OnePage:
                    CreateOnePageReport(outHtml, data, outputDir, token);
                    break;

                case TypeReport.Detail:
                    CreateDetailReport(outHtml, data, outputDir, token);
                    break;

                case TypeReport.Bom:
                    CreateBOMReport(outHtml, data, outputDir, token);
                    break;
                case TypeReport.BomOnly:
                    break;

                default:
                    break;
            }
        }
        finally
        {
            // Disposal and collection run even when a builder throws, including the
            // OperationCanceledException from a cancelled token.
            startCalculation.Dispose();
            GC.Collect(); //used to garbage of CI.Presenter
        }
    }

    /// <summary>
    /// Writes one chapter per selected connection, using a BOM-specific setup that keeps only the
    /// user's report range. Connections are taken in ascending key order.
    /// </summary>
    private void CreateBOMReport(StringBuilder outHtml, ConReportData data, string outputDir, CancellationToken cancellationToken)
    {
        // Explanation entries are collected across all items in this list.
        IList<ExplanationTableItem> explanationsItems = new List<ExplanationTableItem>();
        var mainModel = new ConnReportModel(myEditor, data, outputDir);

        List<int> listOfConnectionKeys = GetConnectionListForReport(data, myEditor.ActualConnectionId);
        // Sorting the dictionary keys gives a stable item order. For example, keys 9, 2 and 5 are
        // written as 2, 5, 9.
        listOfConnectionKeys.Sort();
        int numberOfItems = listOfConnectionKeys.Count;
        int currentItemNumber = 0;

        for (int i = 0; i < numberOfItems; i++)
        {
            var conn = data.MainData.Connections[listOfConnectionKeys[i]];
            currentItemNumber++;

            // Cancellation is checked before each item, so a cancel aborts with an exception after
            // the current item finishes.
            cancellationToken.ThrowIfCancellationRequested();
            // Progress is the fraction of items reached. With 4 items it reports 0.25, 0.5, 0.75
            // and 1.0, including items that are then skipped.
            MyWsCallback.RaiseProgress((double)currentItemNumber / numberOfItems, conn.Header.Name);

            // Making the connection actual switches the editor's current item. A null result means
            // it could not be loaded, and the item is skipped.
            var conItem = mainModel.SetActualConnItem(conn.Header.ConnectionID, data.MainData);
            if (conItem == null)
            {
                continue;
            }

            // Copies the user's report range onto the setup returned by CreateBOMReportSetup. The
            // same setup is used below when the item model is built.
            var bomReportSetup = ReportSetupData.CreateBOMReportSetup();
            bomReportSetup.ReportRange = data.MainData.ReportSetup.ReportRange;

            // The anchor uses the connection's dictionary-side Id, while the chapter title uses
            // the header name from the loaded item.
            ConnReportHelper.AppendParagraphAnchor(outHtml, $"RP_ProjectItem_{conn.Id.ToString()}");
            var connItemReportData = new ConnItemReportModel(conItem, bomReportSetup, outputDir, true);
            // A fresh GUID gives each chapter a unique element id for its collapsible content.
            string divId = "ChapterHeader" + Guid.NewGuid().ToString();

            outHtml.Append(ProtocolHelpersCs.WriteChapterHeader(1, HttpUtility.HtmlEncode($"{Resources.ProjectItem} {(conItem as IConnectionDataRepository).DataWs.HeaderData.Name}"), divId, true, false, connItemReportData.RequiredCulture));
            outHtml.Append(ProtocolHelpersCs.WriteBeginChapterContent(divId, true));

            // The final true asks for the BOM flavour of the detailed output. The detail report
            // passes false.
            ConnectionReport.CreateDetailedOutput(costEstimationService?.CostSettings, outHtml, connItemReportData, explanationsItems, true);

            outHtml.Append(ProtocolHelpersCs.WriteEndChapterContent());

            // Each item's model is disposed before the next item is loaded, followed by a forced
            // collection, so that per-item resources do not pile up over long projects.
            connItemReportData.Dispose();
            GC.Collect(); //used to garbage of CI.Presenter
        }
    }

    /// <summary>
    /// Deserializes the project and DXF setup from the action parameters, picks connections by the
    /// project's report range, and runs the DXF export command on their connection IDs.
    /// </summary>
    private void ExportBomDrawingsToDxf(object[] parameters)
    {
        // Only MainData is filled in. That is all GetConnectionListForReport and the export
        // command read from this object.
        ConReportData data = new ConReportData()
        {
            MainData = DataSerializer<ConDataContract>.ReadBIN(parameters[0] as byte[])
        };
        string outDir = parameters[1] as string; //directory where the files will be store
        DxfOutputSetupData setup = DataSerializer<DxfOutputSetupData>.ReadBIN(parameters[2] as byte[]);
        List<int> listOfConnectionKeys = GetConnectionListForReport(data, myEditor.ActualConnectionId);
        listOfConnectionKeys.Sort();
        int numberOfItems = listOfConnectionKeys.Count;
        List<Guid> outConIDList = new List<Guid>(numberOfItems);
        // With no selected connections, no command is created and nothing is written.
        if (listOfConnectionKeys.Any())
        {
            for (int i = 0; i < numberOfItems; i++)
            {
                var conn = data.MainData.Connections[listOfConnectionKeys[i]];
                outConIDList.Add(conn.Header.ConnectionID);
            }
            // The IDs follow the sorted key order, so the export processes items in the same order
            // as the reports.
            var args = new ExportBOMToDXFCommandArg(outConIDList, outDir, myEditor)
            {
                Data = data.MainData,
                Setup = setup,
                DrawSiloueteOfConnectedPlates = true
            };
            new ConModeler.ConnectionPlugIn.Service.Tools.ExportBOMToDXFCommand().Execute(args);
        }
    }

    /// <summary>
    /// Writes the paragraphs in the user's chosen order, and each setup flag decides whether its
    /// paragraph appears. The actual item is remembered so it can be restored after items are
    /// switched while writing.
    /// </summary>
    private void CreateDetailReport(StringBuilder outHtml, ConReportData data, string outputDir, CancellationToken cancellationToken)
    {
        var mainModel = new ConnReportModel(myEditor, data, outputDir);
        myOldConnItemId = mainModel.ActualConItemId;

        // Restores the remembered item once and clears the field, so a second invocation does
        // nothing.
        OnReportFinished = delegate // set new actual member CBM / IOM / Anchor fore each CB -> old value should be set back after each report is created
        {
            if (myOldConnItemId != Guid.Empty)
            {
                mainModel.SetActualConnItem(myOldConnItemId, data.MainData);
                myOldConnItemId = Guid.Empty;
            }

        };
        int count = data.MainData.ReportSetup.ParagraphsOrder.Count;

        for (int i = 0; i < count; i++)
        {
            // Paragraph IDs that are not listed are skipped. Project items and the user paragraph
            // have no enabling flag and are written whenever they appear in the order.
            switch (data.MainData.ReportSetup.ParagraphsOrder[i].ID)
            {
                case "RP_ProjectData":
                    if (data.MainData.ReportSetup.ProjData)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectData");
                        ConnectionReport.AddProjectData(outHtml, mainModel);
                    }
                    break;

                case "RP_ProjectMaterials":
                    if (mainModel.Data.MainData.ReportSetup.Materials)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectMaterials");
                        outHtml.Append(ConnectionReport.AddMaterialShortTable(mainModel, true));
                    }
                    break;

                case "RP_ProjectItems":
                    ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectItems");
                    // The token is passed by reference, but it is only read inside.
                    AddProjectItemsForDetailReport(outHtml, data, outputDir, ref cancellationToken, mainModel);
                    break;

                case "RP_Paragraph":
                    ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_Paragraph");
                    ConnectionReport.AddUserReport(outHtml,
                        mainModel.OutputDir, mainModel.Data.MainData.ProjectData.ReportCommentary);
                    break;

                case "RP_ProjectSettings":
                    if (data.MainData.ReportSetup.CodeSetup)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectSettings");

                        // The writer for the code setup is chosen by the project's country code.
                        new PrideZa.ConnectionPlugIn.CodeObjFactory(data.MainData.ProjectData.CountryCode)
                            .CreateCheckResultsReport().AddCodeSetup(outHtml, mainModel, myContainer);
                    }
                    break;

                case "RP_SoftwareInfo":
                    if (data.MainData.ReportSetup.SoftwareInfo)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_SoftwareInfo");
                        AddSoftwareInfo(outHtml, mainModel);
                    }
                    break;

                case "RP_TheoreticalBackground":
                    if (data.MainData.ReportSetup.TheoreticalBckg)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_TheoreticalBackground");
                        // The theoretical background always starts on a new page.
                        outHtml.Append(ProtocolHelpersCs.WritePageBreak());
                        ConnectionReport.AddTheoreticalBackground(outHtml,
                            mainModel.OutputDir, mainModel.Data.MainData.ProjectData.CountryCode);
                    }
                    break;

                default:
                    break;
            }
        }

        // Invoked only when the loop completes. An exception from an item skips the restore here.
        OnReportFinished?.Invoke();
    }

    /// <summary>
    /// For each selected connection, it ensures that analysis results exist, writes the item as a
    /// chapter and accumulates explanation entries. A single summary table is appended after all
    /// items.
    /// </summary>
    private void AddProjectItemsForDetailReport(StringBuilder outHtml, ConReportData data, string outputDir, ref CancellationToken cancellationToken, ConnReportModel mainModel)
    {
        IList<ExplanationTableItem> explanationsItems = new List<ExplanationTableItem>();

        List<int> listOfConnectionKeys = GetConnectionListForReport(data, myEditor.ActualConnectionId);
        listOfConnectionKeys.Sort();
        int numberOfItems = listOfConnectionKeys.Count;
        int currentItemNumber = 0;

        for (int i = 0; i < numberOfItems; i++)
        {
            var conn = data.MainData.Connections[listOfConnectionKeys[i]];
            currentItemNumber++;

            cancellationToken.ThrowIfCancellationRequested();
            MyWsCallback.RaiseProgress((double)currentItemNumber / numberOfItems, conn.Header.Name);

            var conItem = mainModel.SetActualConnItem(conn.Header.ConnectionID, data.MainData);
            if (conItem == null)
            {
                continue;
            }

            // Telemetry is reported only for items that loaded successfully.
            myContainer.Resolve<IProjItemTelemetryReporter>().Report(conn.Header.ConnectionID.ToString());

            // Plastic analysis is run only when its results are not already ready for the whole
            // item, so existing results are reused.
            if (myEditor.AnalysisResultsReadyAll().Value == false)
            {
                myEditor.PlasticAnalysis(new SyneLin.WsLib.BoolParam() { Value = true });
            }

            // In this user mode, buckling results are forced on. Because the shared report setup
            // is changed, the flag stays on for later items and later uses of the setup.
            if (SharedAppData.IsAppUserMode(AppUserModeType.Donymous))
            {
                data.MainData.ReportSetup.ResBuckling = true;
            }

            // Stability analysis runs only when buckling is requested, available for the item, and
            // not already computed.
            if (data.MainData.ReportSetup.ResBuckling)
            {
                if (myEditor.GetBucklingAvailable().Value == true)
                {
                    if (myEditor.BucklingAnalysisResultsReadyAll().Value == false)
                    {
                        myEditor.StabilityAnalysis(new SyneLin.WsLib.BoolParam() { Value = true }, null);
                    }
                }
            }

            outHtml.AppendLine("<br/>");
            ////   -------------------- PAGEBREAK STUFF STARTS HERE --------------------
            if (currentItemNumber < 2)
            {
                // The first item gets a page break only when both project data and materials are
                // written. The outer test adds nothing beyond the inner one when project data is
                // on. For example, ProjData on with Materials off gives no break. Every later item
                // always starts a new page.
                if (data.MainData.ReportSetup.ProjData || data.MainData.ReportSetup.CodeSetup)
                {
                    if (data.MainData.ReportSetup.ProjData && data.MainData.ReportSetup.Materials)
                    {
                        outHtml.Append(ProtocolHelpersCs.WritePageBreak());
                    }
                }
            }
            else
            {
                outHtml.Append(ProtocolHelpersCs.WritePageBreak());
            }
            ////   -------------------- PAGEBREAK STUFF ENDS HERE --------------------

            ConnReportHelper.AppendParagraphAnchor(outHtml, $"RP_ProjectItem_{conn.Id.ToString()}");
            // Unlike the BOM report, the item uses the user's full report setup.
            var connItemReportData = new ConnItemReportModel(conItem, data.MainData.ReportSetup, outputDir, true);
            string divId = "ChapterHeader" + Guid.NewGuid().ToString();

            outHtml.Append(ProtocolHelpersCs.WriteChapterHeader(1, HttpUtility.HtmlEncode($"{Resources.ProjectItem} {(conItem as IConnectionDataRepository).DataWs.HeaderData.Name}"), divId, true, false, connItemReportData.RequiredCulture));
            outHtml.Append(ProtocolHelpersCs.WriteBeginChapterContent(divId, true));

            ConnectionReport.CreateDetailedOutput(costEstimationService?.CostSettings, outHtml, connItemReportData, explanationsItems, false);

            outHtml.Append(ProtocolHelpersCs.WriteEndChapterContent());

            connItemReportData.Dispose();
            GC.Collect(); //used to garbage of CI.Presenter
        }

        // Entries gathered from all items are summarised once, after the last chapter.
        ConnectionReport.AddExplanationSummaryTable(explanationsItems, outHtml);
    }

    /// <summary>
    /// Selects dictionary keys by report range. ProjectItemsAll keeps items marked for reporting,
    /// ProjectItemDetail keeps only the item whose connection ID matches actualConnectionId, and
    /// ProjectItemsBasic keeps every item. Any other range yields an empty list.
    /// </summary>
    internal static List<int> GetConnectionListForReport(ConReportData data, Guid actualConnectionId)
    {
        var ConnectionKeyList = new List<int>();
        foreach (var item in data.MainData.Connections)
        {
            if (data.MainData.ReportSetup.ReportRange == ReportSetupData.eReportRange.ProjectItemsAll &&
                item.Value.Header.IsReportON)
            {
                ConnectionKeyList.Add(item.Key);
            }
            else
            if (data.MainData.ReportSetup.ReportRange == ReportSetupData.eReportRange.ProjectItemDetail &&
                     item.Value.Header.ConnectionID == actualConnectionId)
            {
                ConnectionKeyList.Add(item.Key);
            }
            else
            if (data.MainData.ReportSetup.ReportRange == ReportSetupData.eReportRange.ProjectItemsBasic)
            {
                ConnectionKeyList.Add(item.Key);
            }
        }
        // Keys are returned in dictionary enumeration order, so every caller sorts them itself.
        return ConnectionKeyList;
    }

    /// <summary>
    /// Writes the paragraphs in the user's order, but only with the cases listed below. Materials
    /// and user paragraphs are skipped, and the whole item list is left to CreateBriefOutput with
    /// the progress callback and token.
    /// </summary>
    private void CreateBriefReport(StringBuilder outHtml, ConReportData data, string outputDir, CancellationToken cancellationToken)
    {
        var mainModel = new ConnReportModel(myEditor, data, outputDir);

        int count = data.MainData.ReportSetup.ParagraphsOrder.Count;
        for (int i = 0; i < count; i++)
        {
            // This builder does not switch the actual item itself, so there is no restore step
            // like the detail and one-page builders have.
            switch (data.MainData.ReportSetup.ParagraphsOrder[i].ID)
            {
                case "RP_ProjectData":
                    if (data.MainData.ReportSetup.ProjData)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectData");
                        ConnectionReport.AddProjectData(outHtml, mainModel);
                    }
                    break;

                case "RP_ProjectItems":
                    ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectItems");
                    ConnectionReport.CreateBriefOutput(outHtml, mainModel, MyWsCallback, cancellationToken);
                    break;

                case "RP_ProjectSettings":
                    if (data.MainData.ReportSetup.CodeSetup)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectSettings");

                        new PrideZa.ConnectionPlugIn.CodeObjFactory(data.MainData.ProjectData.CountryCode)
                            .CreateCheckResultsReport().AddCodeSetup(outHtml, mainModel, myContainer);
                    }
                    break;

                case "RP_SoftwareInfo":
                    if (data.MainData.ReportSetup.SoftwareInfo)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_SoftwareInfo");
                        AddSoftwareInfo(outHtml, mainModel);
                    }
                    break;

                case "RP_TheoreticalBackground":
                    if (data.MainData.ReportSetup.TheoreticalBckg)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_TheoreticalBackground");
                        outHtml.Append(ProtocolHelpersCs.WritePageBreak());
                        ConnectionReport.AddTheoreticalBackground(outHtml,
                            mainModel.OutputDir, mainModel.Data.MainData.ProjectData.CountryCode);
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Appends a borderless table with the localized application, version and developer rows under
    /// its own chapter header.
    /// </summary>
    private void AddSoftwareInfo(StringBuilder outHtml, ConnReportModel mainModel)
    {
        ResourceManager res = Resources.ResourceManager;
        // A GUID suffix keeps the chapter id unique even when the section is written more than
        // once.
        string divId = "SoftInfo_" + Guid.NewGuid().ToString();
        string chapterLabel = res.GetString("SoftwareInfo", mainModel.RequiredCulture);
        // GetCallingAssembly gives the assembly of the method that called AddSoftwareInfo. For the
        // callers shown, that is this class's own assembly.
        Version version = Assembly.GetCallingAssembly().GetName().Version;
        outHtml.Append(ProtocolHelpersCs.WriteChapterHeader(1, chapterLabel, divId, false, false, mainModel.RequiredCulture));

        outHtml.AppendLine("<table class=\"nogrid\">");

        // Only the first row enforces the standard column width, which sets the column layout for
        // the rows that follow.
        ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(outHtml, res.GetString("Application", mainModel.RequiredCulture), "Joint Designer");
        ConnReportHelper.AppendTableLine(outHtml, res.GetString("Version", mainModel.RequiredCulture), HttpUtility.HtmlEncode(version.ToString()));
        ConnReportHelper.AppendTableLine(outHtml, res.GetString("DevelopedBy", mainModel.RequiredCulture), "Example Vendor");

        outHtml.AppendLine("</table>");
    }

    /// <summary>
    /// Same paragraph flow and item restore as the detail report, but the item list is written by
    /// AddProjectItemsForOnePageReport.
    /// </summary>
    private void CreateOnePageReport(StringBuilder outHtml, ConReportData data, string outputDir, CancellationToken cancellationToken)
    {
        var mainModel = new ConnReportModel(myEditor, data, outputDir);
        myOldConnItemId = mainModel.ActualConItemId;

        OnReportFinished = delegate // set new actual member CBM / IOM / Anchor fore each CB -> old value should be set back after each report is created
        {
            if (myOldConnItemId != Guid.Empty)
            {
                mainModel.SetActualConnItem(myOldConnItemId, data.MainData);
                myOldConnItemId = Guid.Empty;
            }
        };

        int count = data.MainData.ReportSetup.ParagraphsOrder.Count;
        for (int i = 0; i < count; i++)
        {
            
            switch (data.MainData.ReportSetup.ParagraphsOrder[i].ID)
            {
                case "RP_ProjectData":
                    if (data.MainData.ReportSetup.ProjData)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectData");
                        ConnectionReport.AddProjectData(outHtml, mainModel);
                    }
                    break;

                case "RP_ProjectMaterials":
                    if (mainModel.Data.MainData.ReportSetup.Materials)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectMaterials");
                        outHtml.Append(ConnectionReport.AddMaterialShortTable(mainModel, true));
                    }
                    break;

                case "RP_ProjectItems":
                    ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectItems");
                    AddProjectItemsForOnePageReport(outHtml, data, outputDir, ref cancellationToken, mainModel);
                    break;

                case "RP_Paragraph":
                    ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_Paragraph");
                    ConnectionReport.AddUserReport(outHtml, mainModel.OutputDir, mainModel.Data.MainData.ProjectData.ReportCommentary);
                    break;

                case "RP_ProjectSettings":
                    if (data.MainData.ReportSetup.CodeSetup)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_ProjectSettings");
                        new PrideZa.ConnectionPlugIn.CodeObjFactory(data.MainData.ProjectData.CountryCode)
                            .CreateCheckResultsReport().AddCodeSetup(outHtml, mainModel, myContainer);
                    }
                    break;

                case "RP_SoftwareInfo":
                    if (data.MainData.ReportSetup.SoftwareInfo)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_SoftwareInfo");
                        AddSoftwareInfo(outHtml, mainModel);
                    }
                    break;

                case "RP_TheoreticalBackground":
                    if (data.MainData.ReportSetup.TheoreticalBckg)
                    {
                        ConnReportHelper.AppendParagraphAnchor(outHtml, "RP_TheoreticalBackground");
                        outHtml.Append(ProtocolHelpersCs.WritePageBreak());
                        ConnectionReport.AddTheoreticalBackground(outHtml,
                            mainModel.OutputDir, mainModel.Data.MainData.ProjectData.CountryCode);
                    }
                    break;

                default:
                    break;
            }
        }

        OnReportFinished?.Invoke();
    }

    /// <summary>
    /// Writes a compact block for each selected connection: name, description, analysis type and,
    /// for AISC, the design code, followed by the one-page output. It returns the token it was
    /// given, unchanged.
    /// </summary>
    private CancellationToken AddProjectItemsForOnePageReport(StringBuilder outHtml, ConReportData data, string outputDir, ref CancellationToken cancellationToken, ConnReportModel mainModel)
    {
        ResourceManager res = Resources.ResourceManager;

        // The one-page items use the default setup with the three projection pictures turned off,
        // not the user's report setup.
        ReportSetupData reportSetup = ReportSetupData.Default;
        reportSetup.GPictureXY = false;
        reportSetup.GPictureXZ = false;
        reportSetup.GPictureYZ = false;

        List<int> listOfConnectionKeys = GetConnectionListForReport(data, myEditor.ActualConnectionId);
        listOfConnectionKeys.Sort();
        int numberOfItems = listOfConnectionKeys.Count;
        int currentItemNumber = 0;

        for (int i = 0; i < numberOfItems; i++)
        {
            var conn = data.MainData.Connections[listOfConnectionKeys[i]];
            currentItemNumber++;

            // Here progress is raised before the cancellation check, the reverse of the detail
            // loop, so a cancelled run still reports the item it stops at.
            MyWsCallback.RaiseProgress((double)currentItemNumber / numberOfItems, conn.Header.Name);
            cancellationToken.ThrowIfCancellationRequested();

            var conItem = mainModel.SetActualConnItem(conn.Header.ConnectionID, data.MainData);
            if (conItem == null)
            {
                continue;
            }

            myContainer.Resolve<IProjItemTelemetryReporter>().Report(conn.Header.ConnectionID.ToString());
            // Only plastic analysis is ensured here. Buckling is not requested for the one-page
            // output.
            if (myEditor.AnalysisResultsReadyAll().Value == false)
            {
                myEditor.PlasticAnalysis(new SyneLin.WsLib.BoolParam() { Value = true });
            }

            // The first item breaks the page when project data or code setup is written. Every
            // later item always starts a new page.
            if (currentItemNumber < 2)
            {
                if (data.MainData.ReportSetup.ProjData || data.MainData.ReportSetup.CodeSetup)
                {
                    outHtml.Append(ProtocolHelpersCs.WritePageBreak());
                }
            }
            else
            {
                outHtml.Append(ProtocolHelpersCs.WritePageBreak());
            }
            ////   -------------------- PAGEBREAK STUFF ENDS HERE --------------------

            ConnReportHelper.AppendParagraphAnchor(outHtml, $"RP_ProjectItem_{conn.Id.ToString()}");
            var connItemReportData = new ConnItemReportModel(conItem, reportSetup, outputDir, true);
            string divId = "ChapterHeader" + Guid.NewGuid().ToString();
            // Header data from the loaded item supplies every title line below.
            var headerData = (conItem as IConnectionDataRepository).DataWs.HeaderData;

            outHtml.Append(ProtocolHelpersCs.WriteChapterHeader(1, HttpUtility.HtmlEncode(headerData.Name), divId, false, false, connItemReportData.RequiredCulture));
            outHtml.Append(ProtocolHelpersCs.WriteChapterHeader(3, HttpUtility.HtmlEncode(headerData.Description), divId + "1", false, false, connItemReportData.RequiredCulture));
            // These lookups pass no culture, so they use the thread's current UI culture, not
            // RequiredCulture.
            string analysisType = res.GetString("AnalysisType_StresStrain");
            // The label starts as the stress-strain text and is replaced for stiffness. GMNA
            // appends to the stress-strain text, while max and total capacity replace it. For
            // example, GMNA with equilibrium checking gives the stress-strain label, then "/ ",
            // then the equilibrium label.
            if (headerData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness)
            {
                analysisType = res.GetString("AnalysisType_Stiffness");
            }

            if (headerData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.GMNA)
            {
                string eqType = res.GetString("AnalysisTypeSimplLoad");
                if (headerData.CheckEquilibrium)
                {
                    eqType = res.GetString("AnalysisTypeEquilibrium");
                }

                analysisType += "/ ";
                analysisType += eqType;
            }
            else if (headerData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MaxCapacity)
            {
                analysisType = res.GetString("AnalysisType_MaxCapacity");
            }
            else if (headerData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
            {
                analysisType = res.GetString("AnalysisType_TotalCapacity");
            }

            // The suffixes "1", "2" and "3" keep the header ids distinct within one item.
            outHtml.Append(ProtocolHelpersCs.WriteChapterHeader(3, HttpUtility.HtmlEncode($"{res.GetString("Analysis")}: {analysisType}"), divId + "2", false, false, connItemReportData.RequiredCulture));
            if (headerData.DesignCode == CodeType.MasterAISC)
            {
                // The code is shown as "AISC - " followed by the subcode's enum name.
                string designCode = $"{"AISC"} - {headerData.DesignSubcode.ToString()}";
                outHtml.Append(ProtocolHelpersCs.WriteChapterHeader(3, HttpUtility.HtmlEncode($"{res.GetString("DesignCode")}: {designCode}"), divId + "3", false, false, connItemReportData.RequiredCulture));
            }

            ConnectionReport.CreateOnePageOutput(outHtml, connItemReportData);

            // Each item's model is disposed after its output is written, but no forced collection
            // follows, unlike the other item loops.
            connItemReportData.Dispose();
        }

        return cancellationToken;
    }
    #endregion



}
