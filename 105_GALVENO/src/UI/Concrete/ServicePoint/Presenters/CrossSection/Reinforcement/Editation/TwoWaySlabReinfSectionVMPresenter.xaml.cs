/*
 * Hosts the view for the two-way slab section data. When it loads, it enables the thickness and
 * material editors only when that data is marked as a stand-alone section.
 */
namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    using System.Windows;
    using System.Windows.Controls;
    using GALVENO.UI.Common;
    using CI.DataModel;
    using GALVENO.Services.Concrete.ReinforcedSection;

    /// <summary>
    /// Interaction logic for TwoWaySlabReinfSectionVMPresenter.xaml.
    /// </summary>
    public partial class TwoWaySlabReinfSectionVMPresenter : ObjectPresentationControl
    {
        #region Constructors

        public TwoWaySlabReinfSectionVMPresenter()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Event Handling

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The check runs only on Loaded. A later change of DataContext or IsStandAloneRCS is
            // not reflected until the control loads again. Any other kind of DataContext leaves
            // the editors as the markup sets them.
            if (this.DataContext != null && this.DataContext is TwoWaySlabReinfSectionVMData)
            {
                this.thicknessEdit.IsEnabled = (this.DataContext as TwoWaySlabReinfSectionVMData).IsStandAloneRCS;
                this.materialEdit.IsEnabled = (this.DataContext as TwoWaySlabReinfSectionVMData).IsStandAloneRCS;
            }
        }

        #endregion
    }
}
