/*
 * Ribbon tab whose UpdateVisibility enables the recalculate-stress-losses group only when the data
 * context is a SingleCheckViewModel whose selected section wraps a StagedSection with prestress
 * input set to CalculatedPrestressLoss.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects
{
    /// <summary>
    /// Interaction logic for ActionStages.xaml
    /// </summary>
    public partial class ActionStages : RibbonTabItem, IUpdateVisibility
    {
        public ActionStages()
        {
            this.InitializeComponent();
        }

        #region IUpdateVisibility Members
        public void UpdateVisibility()
        {
            // For any other DataContext type, or a null one, the method returns without touching
            // the group, so its previous IsEnabled state stays in place.
            if (DataContext is SingleCheckViewModel)
            {
                var recalcStressLossses = false;
                // The as-cast yields null for other selection types, which leaves memberStage null
                // and the group disabled.
                var val = (DataContext as SingleCheckViewModel).SelectedSingleCheckSection as ISectionExtremeBase;
                var memberStage = val != null ? val.Section as StagedSection : null;
                if (memberStage != null)
                {
                    // A staged section with any other prestress input type still disables the
                    // group, because the flag starts out false.
                    recalcStressLossses =
                        memberStage.ActionStages.PrestressInputType == PrestressInputType.CalculatedPrestressLoss;
                }
                RecalcStressLossesGroup.IsEnabled = recalcStressLossses;
            }
        }
        #endregion
    }
}
