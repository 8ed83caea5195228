/*
 * Adjusts the shear code-settings group's angle label to the project's design code when the group
 * is loaded.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows;
    using System.Windows.Controls;

    using Fluent;

    using GALVENO.Services;
    using GALVENO.UI.Concrete.ServicePoint;

    /// <summary>
    /// Interaction logic for RibbonGroupCodeSettingsShear.xaml
    /// </summary>
    public partial class RibbonGroupCodeSettingsShear : RibbonGroupBox
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCodeSettingsShear"/> class.
        /// </summary>
        public RibbonGroupCodeSettingsShear()
        {
            this.InitializeComponent();
        }

        private void DlgLoaded(object sender, RoutedEventArgs e)
        {
            var svm = this.DataContext as SingleCheckViewModel;

            // Without a SingleCheckViewModel as data context nothing changes. For codes other than
            // the two checked here, thetaName keeps the text it already has, so only the
            // Lithuanian code shows θ and only SIA 262 shows α.
            if (svm != null)
            {
                if (svm.Project.ProjectData.Code == CountryCode.STN_EN_1992_1_1_2005_CNB_2008_Lithuania)
                {
                    this.thetaName.Text = "θ";
                }
                else if (svm.Project.ProjectData.Code == CountryCode.SIA_262_2013_Switzerland)
                {
                    this.thetaName.Text = "α";
                }
            }
        }
    }
}
