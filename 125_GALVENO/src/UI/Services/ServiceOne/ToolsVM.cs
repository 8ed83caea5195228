/*
 * Holds the visibility of each tool panel as a bindable Visibility property and recomputes the
 * whole set whenever State or LocalState is assigned. Both setters lead into ChangeState, which
 * first collapses a fixed group of panels and then turns on the ones listed for the current state,
 * with a nested string switch on LocalState for the steel-check state. Every property write goes
 * through NotifyPropertyChanged, so listeners on PropertyChanged see each panel change as a
 * separate event. A few panels, including the combo-box ones, FEAnalysisGroupVysibility and
 * AutoDesignVisibility, are not part of that reset and keep their last value unless something
 * writes them.
 */
using GALVENO.UI.Services.ServiceOne.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace GALVENO.UI.Services.ServiceOne
{
    public class ToolsVM : INotifyPropertyChanged
    {
        #region private

        /// <summary>
        /// Backing field for State; until the State setter runs it holds default(ServiceOneState),
        /// and nothing in the constructor calls ChangeState.
        /// </summary>
        private ServiceOneState state;
        /// <summary>
        /// Sub-view key read only when state is SWCCSteelCheck; it is compared by exact,
        /// case-sensitive string match, and null or any unmatched text falls to the default branch
        /// of the inner switch.
        /// </summary>
        private string localState;
        /// <summary>
        /// These fields have no initializer, so they start at default(Visibility), which is Visible
        /// (enum value 0); panels bound to them show until ChangeState or a setter collapses them.
        /// </summary>
        private Visibility loadEffectVisibility;
        private Visibility viewSettingVisibility;
        private Visibility basicSettingVisibility;
        private Visibility importEPWVisibility;
        private Visibility forcesTypeVisibility;
        private Visibility autoDesignVisibility;
        private Visibility reportGroupVisibility;
        private Visibility structureDataVisibility;
        private Visibility bucklingLengthGroupVisibility;
        private Visibility comboBoxGroupExtremeVisibility;
        private Visibility comboBoxNavigatorMemberExtremeVisibility;

        /// <summary>
        /// These start Collapsed, so their panels stay hidden until a state or an outside
        /// assignment turns them on.
        /// </summary>
        private Visibility designDataVisibility = Visibility.Collapsed;
        private Visibility internalForcesVisibility = Visibility.Collapsed;
        private Visibility deformationVisibility = Visibility.Collapsed;
        private Visibility strengthDetailedVisibility = Visibility.Collapsed;
        private Visibility bucklinResistancesVisibility = Visibility.Collapsed;
        private Visibility deflectionVisibility = Visibility.Collapsed;
        private Visibility resultSettingsVisibility = Visibility.Collapsed;
        private Visibility checkSWCCVisibility = Visibility.Collapsed;
        private Visibility designGroupVisibility = Visibility.Collapsed;
        private Visibility actionVisibility = Visibility.Collapsed;
        private Visibility printGroupVisibility = Visibility.Collapsed;
        private Visibility en1993strengthDetailedVisibility = Visibility.Collapsed;
        private Visibility en1993bucklingResistancesVisibility = Visibility.Collapsed;
        private Visibility comboBoxMemberExtremeVisibility = Visibility.Collapsed;
        private Visibility comboBoxNavigatorGroupExtremeVisibility = Visibility.Collapsed;
        private Visibility feAnalysisGroupVisibility = Visibility.Collapsed;
        private Visibility homeFeAnalysisGroupVisibility = Visibility.Collapsed;

        #endregion private

        /// <summary>
        /// Sets nothing, so the panel set is mixed until the first State assignment: before it,
        /// LoadEffectVisibility reads Visible while DesignDataVisibility reads Collapsed.
        /// </summary>
        public ToolsVM()
        {
        }

        /// <summary>
        /// Plain auto-property: assigning it raises no PropertyChanged and does not rerun
        /// ChangeState.
        /// </summary>
        public bool ProjectFromEPW { get; set; }

        /// <summary>
        /// Raised once per panel write, so a single ChangeState call fires 21 events for the reset
        /// block alone, plus one for each assignment in the matching case.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string LocalState
        {
            get { return localState; }
            set
            {
                // The field is stored before ChangeState runs because the nested switch reads
                // localState directly, not an argument.
                localState = value;
                // Re-evaluates with the current state, so setting LocalState while State is
                // anything other than SWCCSteelCheck still resets and reapplies that state's
                // panels, with no difference coming from the key.
                ChangeState(this.state);
            }
        }
        public ServiceOneState State
        {
            get { return state; }
            set
            {
                state = value;
                // Assigning the same value again is not skipped: the full reset and reapply run
                // again and raise every event once more.
                ChangeState(state);
            }
        }

        /// <summary>
        /// Like the other panel properties above the combo-box group, the setter raises
        /// PropertyChanged on every write, even when the value does not change; the string passed
        /// must match the property name exactly for bindings to pick it up.
        /// </summary>
        public Visibility DesignDataVisibility
        {
            get { return designDataVisibility; }
            set
            {
                designDataVisibility = value;
                this.NotifyPropertyChanged("DesignDataVisibility");
            }
        }
        public Visibility ResultSettingsVisibility
        {
            get { return resultSettingsVisibility; }
            set
            {
                resultSettingsVisibility = value;
                this.NotifyPropertyChanged("ResultSettingsVisibility");
            }
        }
        public Visibility LoadEffectVisibility
        {
            get { return loadEffectVisibility; }
            set
            {
                loadEffectVisibility = value;
                this.NotifyPropertyChanged("LoadEffectVisibility");
            }
        }
        public Visibility ViewSettingVisibility
        {
            get { return viewSettingVisibility; }
            set
            {
                viewSettingVisibility = value;
                this.NotifyPropertyChanged("ViewSettingVisibility");
            }
        }
        public Visibility BasicSettingVisibility
        {
            get { return basicSettingVisibility; }
            set
            {
                basicSettingVisibility = value;
                this.NotifyPropertyChanged("BasicSettingVisibility");
            }
        }
        public Visibility DesignGroupVisibility
        {
            get { return designGroupVisibility; }
            set
            {
                designGroupVisibility = value;
                this.NotifyPropertyChanged("DesignGroupVisibility");
            }
        }
        public Visibility ActionVisibility
        {
            get { return actionVisibility; }
            set
            {
                actionVisibility = value;
                this.NotifyPropertyChanged("ActionVisibility");
            }
        }

        public Visibility ImportCheckVisibility
        {
            get { return ProjectFromEPW ? Visibility.Collapsed : Visibility.Collapsed; }
            set
            {
                importEPWVisibility = value;
                this.NotifyPropertyChanged("ImportCheckVisibility");
            }
        }
        public Visibility InternalForcesVisibility
        {
            get { return internalForcesVisibility; }
            set
            {
                internalForcesVisibility = value;
                this.NotifyPropertyChanged("InternalForcesVisibility");
            }
        }
        public Visibility DeformationVisibility
        {
            get { return deformationVisibility; }
            set
            {
                deformationVisibility = value;
                this.NotifyPropertyChanged("DeformationVisibility");
            }
        }
        public Visibility PrintGroupVisibility
        {
            get { return printGroupVisibility; }
            set
            {
                printGroupVisibility = value;
                this.NotifyPropertyChanged("PrintGroupVisibility");
            }
        }
        public Visibility StrengthDetailedVisibility
        {
            get { return strengthDetailedVisibility; }
            set
            {
                strengthDetailedVisibility = value;
                this.NotifyPropertyChanged("StrengthDetailedVisibility");
            }
        }
        public Visibility EN1993StrengthDetailedVisibility
        {
            get { return Visibility.Collapsed; }
            set
            {
                en1993strengthDetailedVisibility = value;
                this.NotifyPropertyChanged("EN1993StrengthDetailedVisibility");
            }
        }
        public Visibility BucklinResistancesVisibility
        {
            get { return bucklinResistancesVisibility; }
            set
            {
                bucklinResistancesVisibility = value;
                this.NotifyPropertyChanged("BucklinResistancesVisibility");
            }
        }
        public Visibility EN1993BucklingResistancesVisibility
        {
            get { return Visibility.Collapsed; }
            set
            {
                en1993bucklingResistancesVisibility = value;
                this.NotifyPropertyChanged("EN1993BucklingResistancesVisibility");
            }
        }
        public Visibility DeflectionVisibility
        {
            get { return deflectionVisibility; }
            set
            {
                deflectionVisibility = value;
                this.NotifyPropertyChanged("DeflectionVisibility");
            }
        }

        public Visibility CheckSWCCVisibility
        {
            get { return checkSWCCVisibility; }
            set
            {
                checkSWCCVisibility = value;
                this.NotifyPropertyChanged("CheckSWCCVisibility");
            }
        }
        /// <summary>
        /// Not in the reset block of ChangeState; several report cases write Collapsed to it and no
        /// case writes Visible, so it keeps its initial Visible until one of those cases runs or it
        /// is assigned from outside.
        /// </summary>
        public Visibility ForcesTypeVisibility
        {
            get { return forcesTypeVisibility; }
            set
            {
                forcesTypeVisibility = value;
                this.NotifyPropertyChanged("ForcesTypeVisibility");
            }
        }
        public Visibility BucklingLengthGroupVisibility
        {
            get { return bucklingLengthGroupVisibility; }
            set
            {
                bucklingLengthGroupVisibility = value;
                this.NotifyPropertyChanged("BucklingLengthGroupVisibility");
            }
        }
        public Visibility StructureDataVisibility
        {
            get { return structureDataVisibility; }
            set
            {
                structureDataVisibility = value;
                this.NotifyPropertyChanged("StructureDataVisibility");
            }
        }
        public Visibility ReportGroupVisibility
        {
            get { return reportGroupVisibility; }
            set
            {
                reportGroupVisibility = value;
                this.NotifyPropertyChanged("ReportGroupVisibility");
            }
        }
        /// <summary>
        /// ChangeState never writes this one; it is only read, in the SWCCSteelCheck case, to copy
        /// its value into HomeFEAnalysisGroupVysibility. The notification name keeps the property's
        /// spelling so it matches.
        /// </summary>
        public Visibility FEAnalysisGroupVysibility
        {
            get { return feAnalysisGroupVisibility; }
            set
            {
                feAnalysisGroupVisibility = value;
                this.NotifyPropertyChanged("FEAnalysisGroupVysibility");
            }
        }
        /// <summary>
        /// Collapsed by every ChangeState call and restored only in the SWCCSteelCheck case, as a
        /// snapshot of FEAnalysisGroupVysibility at that moment; a later change to that property
        /// does not reach here until ChangeState runs again.
        /// </summary>
        public Visibility HomeFEAnalysisGroupVysibility
        {
            get { return homeFeAnalysisGroupVisibility; }
            set
            {
                homeFeAnalysisGroupVisibility = value;
                this.NotifyPropertyChanged("HomeFEAnalysisGroupVysibility");
            }
        }
        /// <summary>
        /// Untouched by ChangeState, so it starts Visible (its field has no initializer) and
        /// changes only when assigned from outside.
        /// </summary>
        public Visibility AutoDesignVisibility
        {
            get { return autoDesignVisibility; }
            set
            {
                autoDesignVisibility = value;
                this.NotifyPropertyChanged("AutoDesignVisibility");
            }
        }
        /// <summary>
        /// Rebuilds the panel set for newState in two steps: collapse the reset group, then switch
        /// on newState to show what that state uses. Worked example: SWCCSteelCheck with localState
        /// "StrengthCheck.DetailedResults" ends with StructureData, DesignGroup, ResultSettings,
        /// PrintGroup, LoadEffect and StrengthDetailed Visible, HomeFEAnalysisGroupVysibility
        /// copied from FEAnalysisGroupVysibility, and the other reset panels Collapsed.
        /// </summary>
        private void ChangeState(ServiceOneState newState)
        {
            // Collapsing first means panels turned on by the previous state do not linger; without
            // this, moving from BriefReport to BucklingLength would leave PrintGroup, ReportGroup
            // and the rest still showing.
            this.DesignDataVisibility = Visibility.Collapsed;
            this.LoadEffectVisibility = Visibility.Collapsed;
            this.DesignGroupVisibility = Visibility.Collapsed;
            this.ImportCheckVisibility = Visibility.Collapsed;
            this.InternalForcesVisibility = Visibility.Collapsed;
            this.DeformationVisibility = Visibility.Collapsed;
            this.StrengthDetailedVisibility = Visibility.Collapsed;
            this.BucklinResistancesVisibility = Visibility.Collapsed;
            this.DeflectionVisibility = Visibility.Collapsed;
            this.ResultSettingsVisibility= Visibility.Collapsed;
            this.CheckSWCCVisibility = Visibility.Collapsed;
            this.BasicSettingVisibility = Visibility.Collapsed;
            this.ActionVisibility = Visibility.Collapsed;
            this.ViewSettingVisibility = Visibility.Collapsed;
            this.ReportGroupVisibility = Visibility.Collapsed;
            this.StructureDataVisibility = Visibility.Collapsed;
            this.BucklingLengthGroupVisibility = Visibility.Collapsed;
            this.PrintGroupVisibility = Visibility.Collapsed;
            HomeFEAnalysisGroupVysibility = Visibility.Collapsed;
            EN1993StrengthDetailedVisibility = Visibility.Collapsed;
            EN1993BucklingResistancesVisibility = Visibility.Collapsed;

            // There is no default branch, so a state not listed here leaves every panel in the
            // reset group Collapsed.
            switch (newState)
            {
                // BasicSettingVisibility is turned on in this case and in no other.
                case ServiceOneState.ProjectData:
                  
                    this.StructureDataVisibility = Visibility.Visible;
                    this.BasicSettingVisibility = Visibility.Visible;
                    this.ImportCheckVisibility = Visibility.Visible;
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ReportGroupVisibility = Visibility.Visible;
                    break;
                // Shows only the print and report groups.
                case ServiceOneState.CombiList:
                    this.PrintGroupVisibility = Visibility.Visible;                
                    this.ReportGroupVisibility = Visibility.Visible;
                    break;
                // BriefReport, SummaryReportAll, DetailedReportAll, ListOfBeams, ListOfCSS,
                // GroupSummary and DesignOption all apply the same nine assignments, so a change
                // to this panel set has to be repeated in each of those cases to keep them alike.
                case ServiceOneState.BriefReport:
                    this.StructureDataVisibility = Visibility.Visible;
                    this.ReportGroupVisibility = Visibility.Visible;
                     this.ImportCheckVisibility = Visibility.Visible;
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    this.CheckSWCCVisibility = Visibility.Visible;
                    // ForcesTypeVisibility is written here rather than in the reset block, so only
                    // these report-list states hide it.
                    this.ForcesTypeVisibility = Visibility.Collapsed;
                   this.ViewSettingVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;
                // SummaryReport and DetailedReport share the same four panels: LoadEffect,
                // ResultSettings, PrintGroup and Action.
                case ServiceOneState.SummaryReport:                    
                    this.LoadEffectVisibility = Visibility.Visible;                  
                    this.ResultSettingsVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    break;
                case ServiceOneState.SummaryReportAll:
                    this.StructureDataVisibility = Visibility.Visible;
                    this.ReportGroupVisibility = Visibility.Visible;
                    this.ImportCheckVisibility = Visibility.Visible;
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    this.CheckSWCCVisibility = Visibility.Visible;
                    this.ForcesTypeVisibility = Visibility.Collapsed;
                    this.ViewSettingVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;
                case ServiceOneState.DetailedReport:
                    this.LoadEffectVisibility = Visibility.Visible;
                    this.ResultSettingsVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    break;
                case ServiceOneState.DetailedReportAll:
                    this.StructureDataVisibility = Visibility.Visible;
                    this.ReportGroupVisibility = Visibility.Visible;
                    this.ImportCheckVisibility = Visibility.Visible;
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    this.CheckSWCCVisibility = Visibility.Visible;
                    this.ForcesTypeVisibility = Visibility.Collapsed;
                    this.ViewSettingVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;
                case ServiceOneState.ListOfBeams:
                    this.StructureDataVisibility = Visibility.Visible;
                    this.ReportGroupVisibility = Visibility.Visible;
                    this.ImportCheckVisibility = Visibility.Visible;
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    this.CheckSWCCVisibility = Visibility.Visible;
                    this.ForcesTypeVisibility = Visibility.Collapsed;
                    this.ViewSettingVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;
                // Fall-through: ListOfCSS and GroupSummary run one shared body.
                case ServiceOneState.ListOfCSS:
                case ServiceOneState.GroupSummary:
                    this.StructureDataVisibility = Visibility.Visible;
                    this.ReportGroupVisibility = Visibility.Visible;
                    this.ImportCheckVisibility = Visibility.Visible;
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    this.CheckSWCCVisibility = Visibility.Visible;
                    this.ForcesTypeVisibility = Visibility.Collapsed;
                    this.ViewSettingVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;
                case ServiceOneState.DesignOption:
                    this.StructureDataVisibility = Visibility.Visible;
                    this.ReportGroupVisibility = Visibility.Visible;
                    this.ImportCheckVisibility = Visibility.Visible;
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ActionVisibility = Visibility.Visible;
                    this.CheckSWCCVisibility = Visibility.Visible;
                    this.ForcesTypeVisibility = Visibility.Collapsed;
                    this.ViewSettingVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;

                // BucklingLengthGroupVisibility is made Visible only here.
                case ServiceOneState.BucklingLength:
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.BucklingLengthGroupVisibility = Visibility.Visible;
                    break;
                // Six states share this body, showing only DesignData and ViewSetting;
                // DesignDataVisibility is turned on in no other case.
                case ServiceOneState.LTBRestraints:
                case ServiceOneState.BckRestraints:
                case ServiceOneState.LTBSegments:
                case ServiceOneState.BckSegments:
                case ServiceOneState.WebOpenings:
                case ServiceOneState.Notches:
                    this.DesignDataVisibility = Visibility.Visible;
                    this.ViewSettingVisibility = Visibility.Visible;
                    break;
                // InternalForcesVisibility is shown only here, alongside ResultSettings and
                // PrintGroup.
                case ServiceOneState.Member1DInternalForces:               
                    this.InternalForcesVisibility = Visibility.Visible;
                    this.ResultSettingsVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;
                // DeformationVisibility is shown only here, with the same two companions as the
                // internal-forces case.
                case ServiceOneState.Deformations:                
                    this.DeformationVisibility = Visibility.Visible;
                    this.ResultSettingsVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    break;
                // These four panels show for every sub-view of the steel check; the inner switch
                // on localState then adds the panels for the specific results page.
                case ServiceOneState.SWCCSteelCheck:                  
                    this.StructureDataVisibility = Visibility.Visible;                   
                    this.DesignGroupVisibility = Visibility.Visible;
                    this.ResultSettingsVisibility = Visibility.Visible;
                    this.PrintGroupVisibility = Visibility.Visible;
                    HomeFEAnalysisGroupVysibility = FEAnalysisGroupVysibility;
                    // Keys are matched literally; each named key shows LoadEffect plus its own
                    // result panel, for example "DeflectionCheck.DetailedResults" adds
                    // DeflectionVisibility.
                    switch (localState)
                    {
                        case "OverallCheck.DetailedResults":
                            this.LoadEffectVisibility = Visibility.Visible;                          
                            this.CheckSWCCVisibility = Visibility.Visible;
                            break;
                        case "DeflectionCheck.DetailedResults":
                            this.LoadEffectVisibility = Visibility.Visible;                          
                            this.DeflectionVisibility = Visibility.Visible;
                            break;
                        case "StrengthCheck.DetailedResults":
                            this.LoadEffectVisibility = Visibility.Visible;                           
                            this.StrengthDetailedVisibility = Visibility.Visible;
                            EN1993StrengthDetailedVisibility = Visibility.Visible;
                            break;
                        case "StabilityCheck.DetailedResults":
                            this.LoadEffectVisibility = Visibility.Visible;                         
                            this.BucklinResistancesVisibility = Visibility.Visible;
                            EN1993BucklingResistancesVisibility = Visibility.Visible;
                            break;
                        // Any other key, null included, shows LoadEffect, ViewSetting and Action
                        // instead.
                        default:
                            this.LoadEffectVisibility = Visibility.Visible;
                            this.ViewSettingVisibility = Visibility.Visible;
                            this.ActionVisibility = Visibility.Visible;
                            break;
                    }
                    break;
                // These two states keep every reset panel Collapsed.
                case ServiceOneState.LinearStress:
                case ServiceOneState.Autodesign:
                    break;
                // Shows only LoadEffect and Action.
                case ServiceOneState.ReportSettings:
                    this.LoadEffectVisibility = Visibility.Visible;                   
                    this.ActionVisibility = Visibility.Visible;
                    break;
            }
        }
        
        /// <summary>
        /// The four combo-box properties differ from the panel ones: they notify only when the
        /// value actually changes, and ChangeState never writes them. This one and
        /// ComboBoxNavigatorGroupExtremeVisibility start Collapsed.
        /// </summary>
        public Visibility ComboBoxMemberExtremeVisibility 
        {
            get => comboBoxMemberExtremeVisibility;
            set {
                if(comboBoxMemberExtremeVisibility!=value)
                {
                    comboBoxMemberExtremeVisibility = value;
                    this.NotifyPropertyChanged("ComboBoxMemberExtremeVisibility");
                }
            }
        }
        /// <summary>
        /// Starts Visible, as its field has no initializer.
        /// </summary>
        public Visibility ComboBoxGroupExtremeVisibility
        {
            get => comboBoxGroupExtremeVisibility;
            set
            {
                if (comboBoxGroupExtremeVisibility != value)
                {
                    comboBoxGroupExtremeVisibility = value;
                    this.NotifyPropertyChanged("ComboBoxGroupExtremeVisibility");
                }
            }
        }

        /// <summary>
        /// Also starts Visible; assigning Visible again raises no event.
        /// </summary>
        public Visibility ComboBoxNavigatorMemberExtremeVisibility
        {
            get => comboBoxNavigatorMemberExtremeVisibility;
            set
            {
                if (comboBoxNavigatorMemberExtremeVisibility != value)
                {
                    comboBoxNavigatorMemberExtremeVisibility = value;
                    this.NotifyPropertyChanged("ComboBoxNavigatorMemberExtremeVisibility");
                }
            }
        }
        public Visibility ComboBoxNavigatorGroupExtremeVisibility
        {
            get => comboBoxNavigatorGroupExtremeVisibility;
            set
            {
                if (comboBoxNavigatorGroupExtremeVisibility != value)
                {
                    comboBoxNavigatorGroupExtremeVisibility = value;
                    this.NotifyPropertyChanged("ComboBoxNavigatorGroupExtremeVisibility");
                }
            }
        }
        

        /// <summary>
        /// Builds a new list on every read, pairing each CriticalDeflectionPosition value with its
        /// text from Resources in the order Normal, Lateral, NormalTwist, LateralTwist, so two
        /// reads never return the same list instance.
        /// </summary>
        public List<KeyValuePair<CriticalDeflectionPosition, string>> CritDeflectPositionSourceList
        {
            get
            {
                var crList = new List<KeyValuePair<CriticalDeflectionPosition, string>>
                {
                    new KeyValuePair<CriticalDeflectionPosition, string>
                    (CriticalDeflectionPosition.Normal, Resources.Normal),
                    new KeyValuePair<CriticalDeflectionPosition, string>(CriticalDeflectionPosition.Lateral, Resources.Lateral),
                    new KeyValuePair<CriticalDeflectionPosition, string>(CriticalDeflectionPosition.NormalTwist, Resources.NormalTwist),
                    new KeyValuePair<CriticalDeflectionPosition, string>(CriticalDeflectionPosition.LateralTwist, Resources.LateralTwist)
                };

                return crList;
            }
        }
        /// <summary>
        /// Auto-property with no change notification, so assigning it in code is not pushed to
        /// listeners.
        /// </summary>
        public CriticalDeflectionPosition CritDeflectPosition { get; set; }

        /// <summary>
        /// Raises PropertyChanged with the given name; when no handler is attached the null check
        /// makes the call do nothing.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));

            }
        }
    }

}
