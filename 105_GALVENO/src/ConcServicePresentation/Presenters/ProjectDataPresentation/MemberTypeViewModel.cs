/*
 * Drives the member-type part of the project data form. The user picks a section kind (standard,
 * staged or slab) and a 1D or 2D member type, and each choice is written straight into
 * ProjectDataConcrete as DefaultMemberType, DefaultTwoWaySlabType and DefaultStagedSection.
 * CheckProtection reads stored values by country and forces the section kind into one that is
 * allowed. UpdateVisibilities then decides which options are shown, and each visibility flag sets
 * a matching column width of 58 or 0. Setters chain into one another, so a single assignment to
 * SingleCheckSectionType can change Member1DType, MemberType, the tip text and every visibility.
 */
using CI.DataModel;
using System.Windows;

using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using CI.ProjectData;
using Services = GALVENO.Services;
using Structure = GALVENO.StructModel.Structure;

using ServicePointUI = GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class MemberTypeViewModel : ProjectDataViewModel
    {
        /// <summary>
        /// Backing fields are set directly rather than through the setters, so no notification
        /// fires and nothing is written to ProjectDataConcrete at this point; CheckProtection then
        /// uses the setters to move away from any section kind that is not allowed.
        /// </summary>
        public MemberTypeViewModel(Services.Concrete.IProjectDataConcrete projDataConcrete, CI.ProjectData.IProjectData projectData, IContainerStorage contStorage, IRcsModeler rcsModeler, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler) : base (projDataConcrete, projectData, contStorage, rcsModeler, mprlControler)
        {
            IsAllowedChangeNatCodeSetting = true;

            singleCheckSectionType = SingleCheckSectionType.StandardSection;
            member1DType = Structure.MemberType.Beam;
            member2DType = Structure.TwoWaySlabType.Shell;
            // Each visibility starts true and each width starts at 58 to match it, because the
            // visibility setters only recompute a width when the flag changes; a field left true
            // with width 0 would never be corrected.
            standardSectionVisibility = true;
            slabSectionVisibility = true;
            stagedSectionVisibility = true;

            member1DVisibility = true;
            member1DColumnVisibility = true;
            member2DVisibility = true;
            member2DShellSlabVisibility = true;
            member2DDeepBeamVisibility = true;
            member2DSlabVisibility = true;

            standardSectionWidth = 58;
            slabSectionWidth = 58;
            stagedSectionWidth = 58;
            member1DWidth = 58;
            member1DColumnWidth = 58;
            member2DWidth = 58;
            member2DShellSlabWidth = 58;
            member2DSlabWidth = 58;
            member2DDeepBeamWidth = 58;

            // Runs only after every field is set, because it reads SingleCheckSectionType and
            // Member2DType and may reassign them.
            CheckProtection();

            // If CheckProtection changes nothing, no setter refreshes the tip, so without this
            // call ActMemberTip would stay null.
            UpdateMemberTip();
        }


        #region Properties

        private SingleCheckSectionType singleCheckSectionType;
        /// <summary>
        /// Setting the section kind also rewrites the stored member type, refreshes the tip and
        /// recomputes all visibilities; assigning the current value does nothing.
        /// </summary>
        public SingleCheckSectionType SingleCheckSectionType
        {
            get { return singleCheckSectionType; }
            set
            {
                if (singleCheckSectionType != value)
                {
                    // The field is updated before the switch because the MemberType setter derives
                    // DefaultStagedSection from it; updating it afterwards would store the
                    // previous kind's staged flag.
                    singleCheckSectionType = value;
                    OnPropertyChanged("SingleCheckSectionType");

                    switch (singleCheckSectionType)
                    {
                        case SingleCheckSectionType.StandardSection:
                            MemberType = member1DType;
                            break;
                        // Staged sections do not offer columns, so Column is turned into Beam; the
                        // Member1DType setter already writes MemberType, and the line after the if
                        // writes the same value again.
                        case SingleCheckSectionType.StagedSection:
                            if (member1DType == Structure.MemberType.Column)
                                Member1DType = Structure.MemberType.Beam;
                            MemberType = member1DType;
                            break;
                        // Any other section kind, such as SlabSection, stores TwoWaySlab as the
                        // member type, and the specific 2D kind stays in DefaultTwoWaySlabType.
                        default:
                            MemberType = Structure.MemberType.TwoWaySlab;
                            break;
                    }

                    UpdateMemberTip();
                    // For Croatia, UpdateVisibilities assigns this property again with
                    // StandardSection; the inequality guard stops that nested call from recursing
                    // further.
                    UpdateVisibilities();
                }
            }
        }

        private Structure.MemberType member1DType;
        /// <summary>
        /// Pushes the new 1D type into MemberType whatever the current section kind is, so setting
        /// it while SlabSection is active also replaces the stored TwoWaySlab default.
        /// </summary>
        public Structure.MemberType Member1DType
        {
            get { return member1DType; }
            set
            {
                if (member1DType != value)
                {
                    member1DType = value;
                    OnPropertyChanged("Member1DType");
                    MemberType = value;
                }
            }
        }

        private Structure.TwoWaySlabType member2DType;
        public Structure.TwoWaySlabType Member2DType
        {
            get { return member2DType; }
            set
            {
                if (member2DType != value)
                {
                    member2DType = value;
                    OnPropertyChanged("Member2DType");
                    // MemberType is set first and derives DefaultStagedSection from the section
                    // kind; TwoWaySlabType is set second and clears it, so a 2D choice always ends
                    // up stored as not staged.
                    MemberType = Structure.MemberType.TwoWaySlab;
                    TwoWaySlabType = value;

                }
            }
        }

        private bool standardSectionVisibility;
        /// <summary>
        /// Each visibility flag drives its width property, 58 when shown and 0 when hidden; every
        /// visibility property below follows the same pattern.
        /// </summary>
        public bool StandardSectionVisibility
        {
            get { return standardSectionVisibility; }
            set
            {
                if (standardSectionVisibility != value)
                {
                    standardSectionVisibility = value;
                    OnPropertyChanged("StandardSectionVisibility");
                    StandardSectionWidth = standardSectionVisibility ? 58 : 0;
                }
            }
        }

        private bool slabSectionVisibility;
        public bool SlabSectionVisibility
        {
            get { return slabSectionVisibility; }
            set
            {
                if (slabSectionVisibility != value)
                {
                    slabSectionVisibility = value;
                    OnPropertyChanged("SlabSectionVisibility");
                    SlabSectionWidth = slabSectionVisibility ? 58 : 0;
                }
            }
        }

        private bool stagedSectionVisibility;
        public bool StagedSectionVisibility
        {
            get { return stagedSectionVisibility; }
            set
            {
                if (stagedSectionVisibility != value)
                {
                    stagedSectionVisibility = value;
                    OnPropertyChanged("StagedSectionVisibility");
                    StagedSectionWidth = stagedSectionVisibility ? 58 : 0;
                }
            }
        }

        private bool member1DVisibility;
        public bool Member1DVisibility
        {
            get { return member1DVisibility; }
            set
            {
                if (member1DVisibility != value)
                {
                    member1DVisibility = value;
                    OnPropertyChanged("Member1DVisibility");
                    Member1DWidth = member1DVisibility ? 58 : 0;
                }
            }
        }

        private bool member1DColumnVisibility;
        public bool Member1DColumnVisibility
        {
            get { return member1DColumnVisibility; }
            set
            {
                if (member1DColumnVisibility != value)
                {
                    member1DColumnVisibility = value;
                    OnPropertyChanged("Member1DColumnVisibility");
                    Member1DColumnWidth = member1DColumnVisibility ? 58 : 0;
                }
            }
        }

        private bool member2DVisibility;
        public bool Member2DVisibility
        {
            get { return member2DVisibility; }
            set
            {
                if (member2DVisibility != value)
                {
                    member2DVisibility = value;
                    OnPropertyChanged("Member2DVisibility");
                    Member2DWidth = member2DVisibility ? 58 : 0;
                }
            }
        }

        private bool member2DShellSlabVisibility;
        public bool Member2DShellSlabVisibility
        {
            get { return member2DShellSlabVisibility; }
            set
            {
                if (member2DShellSlabVisibility != value)
                {
                    member2DShellSlabVisibility = value;
                    OnPropertyChanged("Member2DShellSlabVisibility");
                    Member2DShellSlabWidth = member2DShellSlabVisibility ? 58 : 0;
                }
            }
        }

        private bool member2DSlabVisibility;
        public bool Member2DSlabVisibility
        {
            get { return member2DSlabVisibility; }
            set
            {
                if (member2DSlabVisibility != value)
                {
                    member2DSlabVisibility = value;
                    OnPropertyChanged("Member2DSlabVisibility");
                    Member2DSlabWidth = member2DSlabVisibility ? 58 : 0;
                }
            }
        }

        private bool member2DDeepBeamVisibility;
        public bool Member2DDeepBeamVisibility
        {
            get { return member2DDeepBeamVisibility; }
            set
            {
                if (member2DDeepBeamVisibility != value)
                {
                    member2DDeepBeamVisibility = value;
                    OnPropertyChanged("Member2DDeepBeamVisibility");
                    Member2DDeepBeamWidth = member2DDeepBeamVisibility ? 58 : 0;
                }
            }
        }


        private int standardSectionWidth;
        /// <summary>
        /// The width properties only store and notify; they change through the visibility setters
        /// above.
        /// </summary>
        public int StandardSectionWidth
        {
            get { return standardSectionWidth; }
            set
            {
                if (standardSectionWidth != value)
                {
                    standardSectionWidth = value;
                    OnPropertyChanged("StandardSectionWidth");
                }
            }
        }

        private int slabSectionWidth;
        public int SlabSectionWidth
        {
            get { return slabSectionWidth; }
            set
            {
                if (slabSectionWidth != value)
                {
                    slabSectionWidth = value;
                    OnPropertyChanged("SlabSectionWidth");
                }
            }
        }

        private int stagedSectionWidth;
        public int StagedSectionWidth
        {
            get { return stagedSectionWidth; }
            set
            {
                if (stagedSectionWidth != value)
                {
                    stagedSectionWidth = value;
                    OnPropertyChanged("StagedSectionWidth");
                }
            }
        }

        private int member1DWidth;
        public int Member1DWidth
        {
            get { return member1DWidth; }
            set
            {
                if (member1DWidth != value)
                {
                    member1DWidth = value;
                    OnPropertyChanged("Member1DWidth");
                }
            }
        }

        private int member1DColumnWidth;
        public int Member1DColumnWidth
        {
            get { return member1DColumnWidth; }
            set
            {
                if (member1DColumnWidth != value)
                {
                    member1DColumnWidth = value;
                    OnPropertyChanged("Member1DColumnWidth");
                }
            }
        }

        private int member2DWidth;
        public int Member2DWidth
        {
            get { return member2DWidth; }
            set
            {
                if (member2DWidth != value)
                {
                    member2DWidth = value;
                    OnPropertyChanged("Member2DWidth");
                }
            }
        }

        private int member2DShellSlabWidth;
        public int Member2DShellSlabWidth
        {
            get { return member2DShellSlabWidth; }
            set
            {
                if (member2DShellSlabWidth != value)
                {
                    member2DShellSlabWidth = value;
                    OnPropertyChanged("Member2DShellSlabWidth");
                }
            }
        }

        private int member2DSlabWidth;
        public int Member2DSlabWidth
        {
            get { return member2DSlabWidth; }
            set
            {
                if (member2DSlabWidth != value)
                {
                    member2DSlabWidth = value;
                    OnPropertyChanged("Member2DSlabWidth");
                }
            }
        }

        private int member2DDeepBeamWidth;
        public int Member2DDeepBeamWidth
        {
            get { return member2DDeepBeamWidth; }
            set
            {
                if (member2DDeepBeamWidth != value)
                {
                    member2DDeepBeamWidth = value;
                    OnPropertyChanged("Member2DDeepBeamWidth");
                }
            }
        }

        /// <summary>
        /// Has no backing field and reads and writes ProjectDataConcrete.DefaultMemberType. With no
        /// equality check, every assignment notifies, refreshes the tip and rewrites
        /// DefaultStagedSection from the current section kind; for example, assigning Beam while
        /// StagedSection is active stores Beam with DefaultStagedSection true.
        /// </summary>
        public Structure.MemberType MemberType
        {
            get
            {
                return ProjectDataConcrete.DefaultMemberType;
            }
            set
            {
                ProjectDataConcrete.DefaultMemberType = value;
                ProjectDataConcrete.DefaultStagedSection = (this.singleCheckSectionType == SingleCheckSectionType.StagedSection);
                OnPropertyChanged("MemberType");
                UpdateMemberTip();
            }
        }

        /// <summary>
        /// Also backed by ProjectDataConcrete; every assignment clears DefaultStagedSection, so a
        /// two-way slab type is never stored as staged.
        /// </summary>
        public Structure.TwoWaySlabType TwoWaySlabType
        {
            get
            {
                return ProjectDataConcrete.DefaultTwoWaySlabType;
            }
            set
            {
                ProjectDataConcrete.DefaultTwoWaySlabType = value;
                // switch to not staged section
                ProjectDataConcrete.DefaultStagedSection = false;
                OnPropertyChanged("TwoWaySlabType");
                UpdateMemberTip();
            }
        }


        private string actMemberTip;
        /// <summary>
        /// With no equality check, each assignment raises a notification even when the text is
        /// unchanged.
        /// </summary>
        public string ActMemberTip
        {
            get { return actMemberTip; }
            set
            {
                actMemberTip = value;
                OnPropertyChanged("ActMemberTip");
            }
        }

        /// <summary>
        /// Visibility of whole row BeamOrColumn row
        /// </summary>
        private bool memberSettingsVisibility;
        /// <summary>
        /// ColumnMemberTypeWidth is computed from this flag and has no setter, so its change is
        /// raised here as well; without it the grid column would keep its old width.
        /// </summary>
        public bool MemberSettingsVisibility
        {
            get { return memberSettingsVisibility; }
            set
            {
                if (memberSettingsVisibility != value)
                {
                    memberSettingsVisibility = value;
                    OnPropertyChanged("MemberSettingsVisibility");
                    OnPropertyChanged("ColumnMemberTypeWidth");
                }
            }
        }        

        /// <summary>
        /// Hidden collapses the column to zero, and visible uses Auto sizing so the column fits its
        /// content.
        /// </summary>
        public GridLength ColumnMemberTypeWidth
        {
            get
            {
                if (memberSettingsVisibility == false)
                    return new GridLength(0.0);
                else
                    return new GridLength(100.0, GridUnitType.Auto);
            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// These hold the results of the last CheckProtection run. UpdateVisibilities reads
        /// protectionSmallBussines from here, so it is only current after CheckProtection has run.
        /// </summary>
        private bool protection1D;
        private bool protection1DStaged;
        private bool protection2D;
        private bool protectionSmallBussines;

        /// <summary>
        /// Update of tip of MebmerType
        /// </summary>
        private void UpdateMemberTip()
        {
            //if Beam or Column is selected
            if (this.SingleCheckSectionType  == SingleCheckSectionType.StandardSection || this.SingleCheckSectionType == SingleCheckSectionType.StagedSection)
            {
                // The tip follows the Member1DType field, not the stored MemberType. A 1D type
                // other than Beam, Column or BeamSlab, or a 2D type other than the five listed
                // below, leaves ActMemberTip at its previous text.
                if (Member1DType == Structure.MemberType.Beam)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberBeam;
                }
                else if (Member1DType == Structure.MemberType.Column)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberColumn;
                }
                else if (Member1DType == Structure.MemberType.BeamSlab)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberBeamSlab;
                }
            }
            //if Slab is selected
            else if (this.SingleCheckSectionType == SingleCheckSectionType.SlabSection)
            {
                // In SlabSection the tip follows the remembered Member2DType; CheckProtection
                // updates both that field and DefaultTwoWaySlabType whenever it overrides the 2D
                // type.
                if (Member2DType == Structure.TwoWaySlabType.ShellWall)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberShellWall;
                }
                else if (Member2DType == Structure.TwoWaySlabType.Plate)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberPlate;
                }
                else if (Member2DType == Structure.TwoWaySlabType.DeepBeam)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberDeepBeam;
                }
                else if (Member2DType == Structure.TwoWaySlabType.Wall)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberWall;
                }
                else if (Member2DType == Structure.TwoWaySlabType.Shell)
                {
                    ActMemberTip = ServicePointUI.Properties.Resources.FirstMemberShell;
                }
            }
        }

        /// <summary>
        /// Properties for the member tips were changed.
        /// </summary>
        protected override void UpdateMemberType()
        {
            // Protection is checked before the tip because CheckProtection may switch the section
            // kind or 2D type that the tip depends on.
            CheckProtection();
            UpdateMemberTip();
        }


        /// <summary>
        /// Update of visibilities
        /// </summary>
        private void CheckProtection()
        {
            // Each of these checks branches on CountryCode, so the flags only hold for the country
            // that is current at this call.
            protection1D = Protection1D();
            protection1DStaged = ProtectionStage();
            protection2D = Protection2D();
            protectionSmallBussines = false;

            object dValue;
            // A positive stored value under key 1007 sets the small-business flag. When present,
            // the value must be a boxed uint, or the cast throws.
            DE.Instance.Data.TryGetValue(1007, out dValue);
            if (dValue != null && (uint)dValue > 0)
            {
                protectionSmallBussines = true;
            }

            // The fallbacks run in order. A 1D section moves to SlabSection when 1D is not
            // allowed. Otherwise a staged section moves to StandardSection when staging is not
            // allowed or the small-business flag is set.
            if (protection1D == false)
            {
                if (this.SingleCheckSectionType == SingleCheckSectionType.StandardSection || this.SingleCheckSectionType == SingleCheckSectionType.StagedSection)
                {
                    this.SingleCheckSectionType = SingleCheckSectionType.SlabSection;
                }
            }
            else if(protection1DStaged == false || protectionSmallBussines==true)
            {
                if (this.SingleCheckSectionType == SingleCheckSectionType.StagedSection)
                {
                    this.SingleCheckSectionType = SingleCheckSectionType.StandardSection;
                }
            }

            // This runs after the 1D fallback, so with both 1D and 2D not allowed the section goes
            // from StandardSection to SlabSection and then back to StandardSection.
            if (protection2D == false)
            {
                if (this.SingleCheckSectionType == SingleCheckSectionType.SlabSection)
                {
                    this.SingleCheckSectionType = SingleCheckSectionType.StandardSection;
                }
            }
            else if ((this.CountryCode == CountryCode.Slovakia) && (Member2DType == Structure.TwoWaySlabType.DeepBeam))
            {
                //DeepBeam doesn't exist for Slovakia
                member2DType = Structure.TwoWaySlabType.Shell;
                // The Member2DType field is changed directly rather than through its setter, so
                // MemberType is not forced to TwoWaySlab while another section kind may be active;
                // the notification and the stored default are handled by hand instead.
                OnPropertyChanged("Member2DType");
                ProjectDataConcrete.DefaultTwoWaySlabType = member2DType;
            }

            //enable just plate because it is for small bussines free
            if (protectionSmallBussines == true && Member2DType != Structure.TwoWaySlabType.Plate)
            {
                // In the small-business case only Plate is allowed. The field and the stored
                // default are set directly for the same reason as above, and DefaultStagedSection
                // is cleared, as TwoWaySlabType's setter would do.
                member2DType = Structure.TwoWaySlabType.Plate;
                ProjectDataConcrete.DefaultTwoWaySlabType = member2DType;
                // switch to not staged section
                ProjectDataConcrete.DefaultStagedSection = false;
            }


            // The section options follow the flags. Staged is shown only when 1D and staging are
            // both allowed and the small-business flag is not set, which matches the fallback
            // above.
            StandardSectionVisibility = protection1D;
            SlabSectionVisibility = protection2D;

            StagedSectionVisibility = (protection1D == true && protection1DStaged == true && protectionSmallBussines == false);

            UpdateVisibilities();
        }

        public void UpdateVisibilities()
        {
            // Croatia gets a fixed layout: standard section, Beam or BeamSlab only, the settings
            // row hidden and only the 1D option group shown. The early return skips the general
            // rules below.
            if (this.CountryCode == CountryCode.Croatia)
            {
                //default value
                this.SingleCheckSectionType = SingleCheckSectionType.StandardSection;
                // Column, or any other 1D type, becomes Beam, and through its setter this also
                // writes MemberType.
                if (Member1DType != Structure.MemberType.Beam && Member1DType != Structure.MemberType.BeamSlab)
                {
                    Member1DType = Structure.MemberType.Beam;
                }

                MemberSettingsVisibility = false;
                Member1DVisibility = true;
                Member1DColumnVisibility = false;
                Member2DVisibility = false;
                Member2DShellSlabVisibility = false;
                Member2DDeepBeamVisibility = false;
                Member2DSlabVisibility = false;
                return;
            }
            
            MemberSettingsVisibility = true;

            // MemberType is read from ProjectDataConcrete, so these groups follow the stored
            // default rather than the section kind field.
            Member1DVisibility = MemberType != Structure.MemberType.TwoWaySlab;
            // Column is offered only for StandardSection, because the SingleCheckSectionType
            // setter turns Column into Beam for staged sections.
            Member1DColumnVisibility = Member1DVisibility && this.SingleCheckSectionType == SingleCheckSectionType.StandardSection;

            //activate all 2D available in project of user or small bussines
            Member2DVisibility = MemberType == Structure.MemberType.TwoWaySlab && !protectionSmallBussines;
            // In the small-business case the general and shell 2D options are hidden, while the
            // slab option stays visible for any TwoWaySlab.
            Member2DShellSlabVisibility = MemberType == Structure.MemberType.TwoWaySlab && !protectionSmallBussines;
            Member2DSlabVisibility = MemberType == Structure.MemberType.TwoWaySlab;
            // DeepBeam is offered only for Germany and only when the small-business flag is not
            // set; for Slovakia, CheckProtection also replaces a stored DeepBeam with Shell.
            Member2DDeepBeamVisibility = MemberType == Structure.MemberType.TwoWaySlab && this.CountryCode == CountryCode.Germany && !protectionSmallBussines;
        }

        /// <summary>
        /// Check protection for 1D members
        /// </summary>
        private bool Protection1D()
        {
            // There are three outcomes. If the country has no key here or the key has no stored
            // value, result stays null and the method returns true. A positive value returns true
            // at once, and zero returns false. For example, Germany with 5 under key 1001 gives
            // true, with 0 gives false, and with no entry gives true.
            bool? result = null;

            object dValue;
            if (this.CountryCode == CountryCode.Germany)
            {
                DE.Instance.Data.TryGetValue(1001, out dValue);
                if (dValue != null)
                {
                    // The cast needs a boxed uint. Since munit is unsigned, munit != 0 and munit >
                    // 0 agree, so result can only be false when the end of the method is reached.
                    uint munit = (uint)dValue;
                    result = munit != 0;
                    if (munit > 0)
                        return true;
                }
            }
            else if (this.CountryCode == CountryCode.Slovakia)
            {
                DE.Instance.Data.TryGetValue(1009, out dValue);
                if (dValue != null)
                {
                    uint munit = (uint)dValue;
                    result = munit != 0;
                    if (munit > 0)
                        return true;
                }
            }
            else if (this.CountryCode == CountryCode.Croatia)
            {
                DE.Instance.Data.TryGetValue(1013, out dValue);
                if (dValue != null)
                {
                    uint munit = (uint)dValue;
                    result = munit != 0;
                    if (munit > 0)
                        return true;
                }
            }

            return result == null;
        }

        /// <summary>
        /// Check protection for 2D members
        /// </summary>
        private bool Protection2D()
        {
            // Follows the same rules as Protection1D, but only Germany and Slovakia have keys; any
            // other country, Croatia included, returns true.
            bool? result = null;

            object dValue;
            if (this.CountryCode == CountryCode.Germany)
            {
                DE.Instance.Data.TryGetValue(1002, out dValue);
                if (dValue != null)
                {
                    uint munit = (uint)dValue;
                    result = munit != 0;
                    if (munit > 0)
                        return true;
                }
            }
            else if (this.CountryCode == CountryCode.Slovakia)
            {
                DE.Instance.Data.TryGetValue(1010, out dValue);
                if (dValue != null)
                {
                    uint munit = (uint)dValue;
                    result = munit != 0;
                    if (munit > 0)
                        return true;
                }
            }

            return result == null;
        }


        private bool ProtectionStage()
        {
            // Unlike the other two checks, a missing entry or an unlisted country returns false,
            // so staging is offered only when Germany or Slovakia has a positive stored value.
            object dValue;
            if (this.CountryCode == CountryCode.Germany)
            {
                DE.Instance.Data.TryGetValue(1003, out dValue);
                if (dValue != null && (uint)dValue > 0)
                    return true;
            }
            else if (this.CountryCode == CountryCode.Slovakia)
            {
                DE.Instance.Data.TryGetValue(1011, out dValue);
                if (dValue != null && (uint)dValue > 0)
                    return true;
            }
		    
            return false;
        }

        #endregion

    }
}
