/*
 * Code-behind for a report settings user control whose only code is the constructor loading its
 * XAML content.
 */
using SyneLin.Controls.Report;
using PrideZa.SMember.Models.Report;
using PrideZa.SMember.ViewModels.Report;
using Prism.Regions;
using Redux;
using System.Windows.Controls;

namespace PrideZa.SMember.Views.Report
{
    /// <summary>
    /// Interaction logic for ProjectItemReportSettings.xaml
    /// </summary>
    public partial class ProjectItemReportSettings : UserControl
    {
        public ProjectItemReportSettings()
        {
            InitializeComponent();
        }
    }
}
