/*
 * Keeps an ordered map from result-tab index to check type for a single-check view model, and
 * tracks which tab is selected and which check it shows. Whenever the selected check type changes,
 * the view model is asked to update its ribbon for that check. The constructor builds the map and
 * selects tab 0. UpdateDataVM rebuilds the map and compares it with a snapshot of the old one. If
 * the tabs changed, it flags the tabs for recreation and keeps the same check selected where it
 * still exists. The map is built from the view model's state, so ViewModel must be set before any
 * rebuild.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.ConcServicePresentation;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class AllResultTabsVM : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Key into TabResults for the selected tab; it is changed through SelectedResultInx so
        /// that the cached state below stays matched to it.
        /// </summary>
        private int selectedResultInx;
        /// <summary>
        /// Check type of the selected tab, cached so the ribbon is only updated when the check type
        /// actually differs from the previous one.
        /// </summary>
        private ConcServicePresentStateEnum selectedResultState;

        /// <summary>
        /// ViewModel is assigned before PrepareCheckList because the rebuild reads its operations
        /// and button visibilities; the fields are then set directly to tab 0, which is always
        /// SectionCheck, so no change notification is raised and the ribbon is updated once.
        /// </summary>
        public AllResultTabsVM(SingleCheckViewModel vm)
        {
            ViewModel = vm;
            PrepareCheckList();
            selectedResultInx = 0;
            selectedResultState = ConcServicePresentStateEnum.SectionCheck;
            ViewModel.UpdateAllResultsRibbon(selectedResultState);
            CanRefreshResults = true;
            CreateCheckTabs = true;
        }

        public SingleCheckViewModel ViewModel { get; set; }

        /// <summary>
        /// Keys run 0, 1, 2… in the order PrepareCheckList adds them; each rebuild replaces the
        /// whole dictionary rather than editing it.
        /// </summary>
        public IDictionary<int, ConcServicePresentStateEnum> TabResults { get; set; }

        public bool CanRefreshResults { get; set; }

        public bool CreateCheckTabs { get; set; }

        public int SelectedResultInx
        {
            get { return selectedResultInx; }
            set
            {
                // Assigning the current index does nothing: there is no ribbon update and no
                // notification.
                if (selectedResultInx != value)
                {
                    selectedResultInx = value;
                    // result state is needed for Ribbon adjustment for specific result tab
                    ConcServicePresentStateEnum state;
                    // An index with no entry in the map still changes the index and raises the
                    // notification, but it keeps the previous check type and ribbon.
                    if (TabResults != null && TabResults.TryGetValue(selectedResultInx, out state) && selectedResultState != state)
                    {
                        selectedResultState = state;
                        ViewModel.UpdateAllResultsRibbon(selectedResultState);
                    }

                    OnPropertyChanged("SelectedResultInx");
                }
            }
        }

        public ConcServicePresentStateEnum SelectedResultState
        {
            get { return selectedResultState; }
            private set { selectedResultState = value; }
        }

        public void UpdateDataVM()
        {
            // A copy of the current tabs is taken before PrepareCheckList replaces TabResults; a
            // missing or empty map becomes null, which ChangeCheckList counts as a change.
            var tabsOld = TabResults != null && TabResults.Count > 0 ? new Dictionary<int, ConcServicePresentStateEnum>(TabResults) : null;
            PrepareCheckList();
            if (ChangeCheckList(tabsOld))
            {
                CreateCheckTabs = true;
                CanRefreshResults = false;
                // Example: old tabs {0:SectionCheck, 1:UlsCheckDiagram, 2:UlsCheckShear} with 2
                // selected; if the diagram check drops out, the new tabs are {0:SectionCheck,
                // 1:UlsCheckShear}, Shear is found at key 1 and becomes the selection.
                if (TabResults.Values.Any(c => c == selectedResultState))
                {
                    // show the same result after the refresh
                    var item = TabResults.FirstOrDefault(c => c.Value == selectedResultState);
                    SelectedResultInx = item.Key;
                }
                else
                {
                    // show the first tab
                    SelectedResultInx = 0;
                }
            }

            // Runs whether or not the tab set changed, so the ribbon always matches the current
            // check type after a refresh.
            ViewModel.UpdateAllResultsRibbon(selectedResultState);
        }

        /// <summary>
        /// Looks up the check type of the selected tab and passes it, with the reinforced section
        /// of the selected single-check section, to the view model; if the index is not in the map,
        /// nothing is shown.
        /// </summary>
        public void UpdateViewConcreteResult()
        {
            ConcServicePresentStateEnum state;
            if(TabResults.TryGetValue(SelectedResultInx, out state))
            {
                ViewModel.UpdateViewConcreteResult(ViewModel.SelectedSingleCheckSection.ReinfSection, state);
            }
        }

        /// <summary>
        /// Returns the localized display name for each check type that has a tab; any other value
        /// falls back to its enum name.
        /// </summary>
        internal string GetCheckName(ConcServicePresentStateEnum state)
        {
            switch (state)
            {
                case ConcServicePresentStateEnum.SectionCheck:
                    return Properties.Resources.OverallCheck;
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                    return Properties.Resources.CapacityCheck;
                case ConcServicePresentStateEnum.UlsCheckShear:
                    return Properties.Resources.ShearCheck;
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    return Properties.Resources.TorsionCheck;
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    return Properties.Resources.InteractionCheck;
                case ConcServicePresentStateEnum.CheckFatigue:
                    return Properties.Resources.Fatigue;
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                    return Properties.Resources.StressLimitationCheck;
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    return Properties.Resources.CrackWidthCheck;
                case ConcServicePresentStateEnum.SlsCheckDeflections:
                    return Properties.Resources.FlexuralSlendernessCheck;
                case ConcServicePresentStateEnum.SlsCheckBrittleFailure:
                    return Properties.Resources.BrittleFailureCheck;
                case ConcServicePresentStateEnum.UlsDetailing:
                    return Properties.Resources.DetailingCheck;
                case ConcServicePresentStateEnum.UlsCheckResponse:
                    return Properties.Resources.ResponseCheck;
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    return Properties.Resources.StiffnessesCheck;
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    return Properties.Resources.MNkappaCheck;
                case ConcServicePresentStateEnum.LinearStress:
                    return Properties.Resources.LinearStress;
                case ConcServicePresentStateEnum.FireResistance:
                    return Properties.Resources.FireResistance;
                default:
                    return state.ToString();
            }
        }

        /// <summary>
        /// Returns true when there is no usable old snapshot or no new map. Otherwise both maps are
        /// checked key by key in each direction, so a key missing from either side or a key with a
        /// different check type counts as a change; false means the tab sets are identical.
        /// </summary>
        private bool ChangeCheckList(IDictionary<int, ConcServicePresentStateEnum> tabsOld)
        {
            if (tabsOld == null || tabsOld.Count < 1 || TabResults == null)
                return true;
            foreach (var item in TabResults)
            {
                ConcServicePresentStateEnum state;
                if (!tabsOld.TryGetValue(item.Key, out state) || state != item.Value)
                    return true;
            }
            foreach (var item in tabsOld)
            {
                ConcServicePresentStateEnum state;
                if (!TabResults.TryGetValue(item.Key, out state) || state != item.Value)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Prepare ordered tab list 
        /// </summary>
        private void PrepareCheckList()
        {
            // Keys are handed out only as tabs are added, so they stay contiguous whatever is
            // skipped; example: Diagram allowed, Shear hidden, Torsion allowed gives
            // {0:SectionCheck, 1:UlsCheckDiagram, 2:UlsCheckTorsion}.
            int inx = 0;
            TabResults = new Dictionary<int, ConcServicePresentStateEnum>();
            // The overall check is added unconditionally, so the map is never empty and key 0
            // always exists.
            TabResults.Add(inx++, ConcServicePresentStateEnum.SectionCheck);
            var state = ConcServicePresentStateEnum.UlsCheckDiagram;
            // The capacity check and the response check depend only on whether the calculation
            // setup allows them; every other optional tab also requires its button visibility to
            // be Visible.
            if (ViewModel.viewModelOperations.CanCalculationBySetup(state))
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.UlsCheckShear;           
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnShearCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.UlsCheckTorsion;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnTorsionCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.UlsCheckInteraction;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnInteractionCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.CheckFatigue;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnFatigueCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.SlsCheckStressLimitation;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnStressLimitationCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.SlsCheckCrackWidth;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnCrackWidthVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.SlsCheckDeflections;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnDeflectionCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.SlsCheckBrittleFailure;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnBrittleFailureCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.UlsDetailing;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnDetailingCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.UlsCheckResponse;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state))
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.SlsCheckStiffness;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnStiffnessCheckVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.MNKappaDiagram;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnMNKappaDiagramVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.LinearStress;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnLinearStressVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
            state = ConcServicePresentStateEnum.FireResistance;
            if (this.ViewModel.viewModelOperations.CanCalculationBySetup(state) && ViewModel.BtnFireResistanceVisibility == System.Windows.Visibility.Visible)
                TabResults.Add(inx++, state);
        }
    }
}
