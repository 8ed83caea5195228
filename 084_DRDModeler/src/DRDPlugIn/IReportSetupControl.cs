using SyneLin.Controls.Report;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// A report setup control that the report editor hands its navigation service, so the control's
    /// paragraph list can navigate the report.
    /// </summary>
    public interface IReportSetupControl
    {
        void DRDNavigationService(IReportNavigationService navigation);
    }
}
