/*
 * Declares one operation: navigating by a paragraph ID string.
 */
namespace SyneLin.Controls.Report
{
    public interface IReportNavigationService
    {
        void Navigate(string paragraphID);
    }
}
