/*
 * Three void report operations on a StringBuilder: detailed with an ExplanationTableItem list,
 * one-page, and code setup, which also receives a Unity container.
 * ICodeObjFactory.CreateCheckResultsReport returns this type.
 */
using ConModeler.ConnectionPlugIn;
using System.Collections.Generic;
using System.Text;
using Unity;

namespace ConModeler.Report.HtmlReport
{
    public interface ICodeDependentReport
    {
        void CreateDetailedReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable);

        void CreateOnePageReport(StringBuilder report, ConnItemReportModel model);

        void AddCodeSetup(StringBuilder report, ConnReportModel model, IUnityContainer container);
    }
}
