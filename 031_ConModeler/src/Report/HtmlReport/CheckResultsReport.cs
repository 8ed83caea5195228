/*
 * Writes the code-check result sections of a connection's HTML report into a StringBuilder,
 * choosing the tables by the analysis check type stored in the connection header data. Both report
 * methods read that type through the model's Editor cast to IConnectionDataRepository. Eurocode,
 * AISC and DNV checks produce result tables, and stiffness evaluation produces stiffness tables.
 * Code-specific content comes from the report generator injected at construction, which both the
 * detailed report and the code setup section call. The order of calls sets the order of sections
 * in the output.
 */
using ConModeler.ConnectionPlugIn;
using System.Text;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using SyneLin.WsLib.PlugIn;
using GALVENO.StructModel.Implant;
using ConModeler.Report.HtmlReport.PartsReports.DesignDecisions;
using ConModeler.Report.HtmlReport.Common;
using ConModeler.Report.HtmlReport.Common.ReportModelComponentCalculations;
using System.Collections.Generic;

namespace ConModeler.Report.HtmlReport
{
    public class CheckResultsReport : ICodeDependentReport
    {
        /// <summary>
        /// Generator for the code-dependent parts, called by CreateDetailedReport and AddCodeSetup.
        /// </summary>
        IReportGenerator reportFasade;

        public CheckResultsReport(IReportGenerator reportFasade)
        {
            this.reportFasade = reportFasade;
        }

        public void CreateDetailedReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            // AnalysisCheck holds one value, so at most one of the two branches runs, and any
            // other check type appends nothing. Editor must implement IConnectionDataRepository,
            // because the as cast would give null and the property access would throw.
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToEC ||
                (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToAISC ||
                (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToDnv)
            {
                // In the detailed report, AISC puts the total capacity table before the summary.
                // The one-page report puts it after the summary.
                if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToAISC)
                    CommonReports.AddResTableTotalCapacity(report, model);

                CommonReports.AddResTableSummary(report, model);

                // Plate result tables and result pictures are written only when the report setup
                // asks for plate results.
                if (model.Setup.ResPlates)
                {
                    CommonReports.AddResTablePlate(report, model, explanationTable);
                    CommonReports.AddResTableDeformationPlate(report, model, explanationTable);
                    CheckResultsReportHelper.AddResultConnectionPictures(report, model);
                }

                // The generator's code-specific output sits between the plate tables and the
                // buckling table.
                this.reportFasade.GenerateReport(report, model, explanationTable);

                CommonReports.AddResTableBuckling(report, model);
            }
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.StiffnessEvaluation)
            {
                CommonReports.AddResTableStiffness(report, model, explanationTable);
                CommonReports.AddResTableStiffnessAxial(report, model);
            }
        }

        /// <summary>
        /// It creates the certification report
        /// </summary>
        /// <param name="report"></param>
        /// <param name="model"></param>
        public void CreateOnePageReport(StringBuilder report, ConnItemReportModel model)
        {
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToEC ||
                (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToAISC ||
                (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToDnv)
            {
                CommonReports.AddResTableSummary(report, model);
                
                if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckToAISC)
                    CommonReports.AddResTableTotalCapacity(report, model);

            }
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.StiffnessEvaluation)
            {
                // There is no explanation table in the one-page report, so null is passed.
                CommonReports.AddResTableStiffness(report, model, null);
                CommonReports.AddResTableStiffnessAxial(report, model);
            }
        }

        public void AddCodeSetup(StringBuilder sb, ConnReportModel model, Unity.IUnityContainer container)
        {
            var resourceManager = Properties.Resources.ResourceManager;
            // Writes a level-1 header row with a localized title and the Item, Value, Unit and
            // Reference column captions, all looked up in the model's required culture.
            ConnReportHelper.AppendHeaderTableLine(1, sb, resourceManager.GetString("CodeSettings", model.RequiredCulture), model.RequiredCulture,
                                                 resourceManager.GetString("Item", model.RequiredCulture), resourceManager.GetString("Value", model.RequiredCulture), resourceManager.GetString("Unit", model.RequiredCulture), resourceManager.GetString("Reference", model.RequiredCulture));

            // Builds the code setup item matching the stored TypeId with a factory created from
            // the container, cast to its WsLibFactory base to reach CreateType.
            ConnectionPlugIn.CodeSetupItem codeSetupItem = ((WsLibFactory<ConnectionPlugIn.CodeSetupItem>)new CodeSetupFactory(container)).CreateType(model.Data.MainData.CodeSetup.TypeId);
            this.reportFasade.AppendCodeSetupValues(sb, model, codeSetupItem);
            // Closes the HTML table that the header row and setup values are written into.
            sb.AppendLine("</table>");
        }
    }
}
