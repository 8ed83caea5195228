/*
 * Lets a report setup control attach a report navigation service.
 */
using SyneLin.Controls.Report;

namespace ConModeler.ConnectionPlugIn
{
    interface IReportSetupControl
    {
        void ConnectNavigationService(IReportNavigationService navigation);
    }
}
