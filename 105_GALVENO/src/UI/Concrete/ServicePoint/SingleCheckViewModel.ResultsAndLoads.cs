/*
 * Handles the result and load side of the single-check concrete view model, plus the values the
 * window, ribbon and section list bind to. The commands switch among three M-N-kappa diagram types
 * and redraw the selected section. The delete methods follow one order: drop the section's cloned
 * reinforced section, remove stored results through the project, evict cached calculation and
 * geometry models, invalidate result validation, then refresh the section list with the affected
 * items. The load updaters zero force components that a slab's type does not carry, and remap a
 * staged section's permanent load onto its time axis. The visibility properties rebuild ribbon and
 * button state from the selected section and the project's code settings, unless a stored value
 * has been set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation;
using GALVENO.StructModel.Structure;
using GALVENO.Analysis;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Setup;
using GALVENO.Services.Base.Presenters;
using GALVENO.Services.Concrete.MaterialServices;
using GALVENO.UI.Concrete.ServicePoint.Presenters.RCitems;
using GALVENO.RF.ServicePoint.Presenters;
using GALVENO.Services;
using CI.Geometry2D;
using GALVENO.CrossSection;
using GALVENO.Results;
using CI.ProjectData;
using static GALVENO.UI.Concrete.ServicePoint.SingleCheckViewModel;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
    #region SingleCheckViewModel
    /// <summary>
    /// This class defines single check project ui.
    /// </summary>
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, GALVENO.UI.Common.IServiceViewModel, IDisposable
    {
        #region Commands
        /// <summary>
        /// Switches the M-N-kappa diagram to the ULS type; obj must be a boxed bool, or the cast
        /// throws. Unchecking is refused: the flag is set back to true and nothing is redrawn. So
        /// the ULS, short and long flags act like a radio group in which the active choice cannot
        /// be cleared by clicking it again.
        /// </summary>
        private void OnOffMNKappaTypeULS(object obj)
        {
            if (!(bool)obj)
            {
                Project.ResultPresentationSetting.DrawMNKappaTypeUls = true;
                return;
            }

            // Selecting this type clears the other two flags before the redraw, so the view never
            // draws two diagram types at once from this command.
            Project.ResultPresentationSetting.DrawMNKappaTypeUls = (bool)obj;
            Project.ResultPresentationSetting.DrawMNKappaTypeShort = false;
            Project.ResultPresentationSetting.DrawMNKappaTypeLong = false;

            // The redraw needs both a loaded project and a selected section, because it works on
            // the selected section's reinforced section.
            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Same radio-group rule as the ULS handler, for the short-term M-N-kappa type: a false
        /// value re-checks the flag and returns without a redraw.
        /// </summary>
        private void OnOffMNKappaTypeShort(object obj)
        {
            if (!(bool)obj)
            {
                Project.ResultPresentationSetting.DrawMNKappaTypeShort = true;
                return;
            }

              // The other two types are cleared here so that only the short-term diagram is drawn
              // when the view refreshes below.
              Project.ResultPresentationSetting.DrawMNKappaTypeShort = (bool)obj;
              Project.ResultPresentationSetting.DrawMNKappaTypeUls = false;
              Project.ResultPresentationSetting.DrawMNKappaTypeLong = false;

              if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Same radio-group rule for the long-term M-N-kappa type; a false value only restores the
        /// flag.
        /// </summary>
        private void OnOffMNKappaTypeLong(object obj)
        {
            if (!(bool)obj)
            {
                Project.ResultPresentationSetting.DrawMNKappaTypeLong = true;
                return;
            }

            Project.ResultPresentationSetting.DrawMNKappaTypeLong = (bool)obj;
            Project.ResultPresentationSetting.DrawMNKappaTypeUls = false;
            Project.ResultPresentationSetting.DrawMNKappaTypeShort = false;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Shared handler for presentation setting changes that only need a redraw of the selected
        /// section's results; obj is ignored.
        /// </summary>
        private void UpdateViewConcreteResultsAfterChangeSetting(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }
        #endregion

        #region DataUpdating
        /// <summary>
        /// This method delete results on check section.
        /// </summary>
        /// <param name="section"></param>
        public void DeleteResultsActSection(ISingleCheckSection section)
        {
            // A null section is ignored, so nothing is cleared, evicted or refreshed.
            if (section == null)
            {
                return;
            }

            if (section.ReinfSection != null)
            {
                // The cloned reinforced section is dropped first, so that nothing later in this
                // method, or any later calculation, works on a stale copy.
                section.ReinfSection.ClearClonedReinfSection();
            }

            IEnumerable<ISingleCheckSection> affectedItems = null;

            // SGT comparer is too slow. Therefore, for standard slabs, It is called with section extremes and not sections.
            if (section is ISectionExtremeBase)
            {
                // For a slab extreme the parent section is passed on; the project returns every
                // single-check item whose results were removed, and these are refreshed at the
                // end.
                affectedItems = project.DeleteSectionResults((section as ISectionExtremeBase).Section, Project.ProjectResults);
            }
            else
            {
                affectedItems = project.DeleteSectionResults(section, Project.ProjectResults);
            }

            if (ModelCache != null)
            {
                // Evicts the cached calculation models for this reinforced section, so the next
                // result view rebuilds them instead of showing old data.
                ModelCache.RemoveMaster(section.ReinfSection);
            }

            if (SectionsViewModel != null)
            {
                // Invalidation of reinforcement results for the member runs only when a section
                // list view model exists, because it is nested inside that check.
                if (Project.ProjectResults.ResultValidationService != null)
                {
                    Project.ProjectResults.ResultValidationService.InvalidateResCheckMember(section.CheckMember, ResultType.REINFORCEMENT, true);
                }

                // refresh concrete list - update result and in section;
                SectionsViewModel.RefreshResults(affectedItems);
            }
        }

        /// <summary>
        /// Delete results connect with member of section.
        /// </summary>
        /// <param name="member">Parametr is member of section.</param>
        public void DeleteResultsOnMember(ICheckMember member)
        {
            // A null member is ignored without any side effect.
            if (member != null)
            {
                // InvalidateModelsOfSection is passed as a callback, so the project can evict the
                // cached models of each section whose results it removes.
                var affectedItems = Project.DeleteResultsOnMember(member, Project.ProjectResults, InvalidateModelsOfSection);

                // Without a section list view model the method stops here: stored results are
                // deleted, but validation and the list refresh are skipped.
                if (SectionsViewModel == null)
                {
                    return;
                }

                if (Project.ProjectResults.ResultValidationService != null)
                {
                    Project.ProjectResults.ResultValidationService.InvalidateResCheckMember(member, ResultType.REINFORCEMENT, true);
                }

                SectionsViewModel.RefreshResults(affectedItems);

                // update concrete results view
                RefreshResultsListView();

                // Also evicts cached models for sections that are still in the Results state and
                // whose check member is assigned to this member, which the callback above may not
                // have reached.
                if (ModelCache != null)
                {
                    SectionsViewModel.Where(c => c.ServiceState == CalcEngineServiceState.Results && member.IsMemberAssignedToWorks(c.CheckMember)).Select(c => c.ReinfSection).ForEach(c => ModelCache.RemoveMaster(c));
                }
            }
        }

        /// <summary>
        /// Callback for Project.DeleteResultsOnMember: evicts the cached models of one affected
        /// section; it does nothing when there is no model cache.
        /// </summary>
        private void InvalidateModelsOfSection(ISingleCheckSection section)
        {
            if (ModelCache != null)
            {
                ModelCache.RemoveMaster(section.ReinfSection);
            }
        }

        /// <summary>
        /// Delete results for identical reinf sections.
        /// </summary>
        /// <param name="reinfSection">Parametr is reinforced section.</param>
        /// <param name="setRebuildProject">Flag for set rebuild project.</param>
        public void DeleteResultsIdenticalReinfSection(IReinforcedSection reinfSection, bool setRebuildProject = true)
        {
            // Needs both a reinforced section and a loaded project; if either is missing, nothing
            // is cleared and the rebuild flag is left unchanged.
            if (reinfSection == null || Project == null)
            {
                return;
            }

            reinfSection.ClearClonedReinfSection();

            // By default the project is marked for rebuild before any results are deleted; callers
            // that handle the rebuild themselves pass false.
            if (setRebuildProject)
            {
                SetRebuildProject(true, true);
            }

            // Removes results from every section that shares an identical reinforced section, not
            // only the selected one, and returns the affected items for the refresh below.
            var affectedItems = Project.DeleteResultsIdenticalReinfSection(reinfSection, Project.ProjectResults);

            if (Project.ProjectResults.ResultValidationService != null && SelectedCheckSection != null)
            {
                // For a compound member of the continuous check area type, validation is reset for
                // the whole structure; for any other member, only reinforcement results of the
                // selected section's member are reset.
                if (SelectedCheckSection.CheckMember is ICompoundCheckMember1D && (SelectedCheckSection.CheckMember as ICompoundCheckMember1D).MemberType == Member1DType.CONTINUOUS_CHECK_AREA)
                    Project.ProjectResults.ResultValidationService.InvalidateResOnWholeStructure(ResultType.NONE);
                else
                    Project.ProjectResults.ResultValidationService.InvalidateResCheckMember(SelectedCheckSection.CheckMember, ResultType.REINFORCEMENT, true);
            }

            if (ModelCache != null)
            {
                ModelCache.RemoveMaster(reinfSection);
            }

            if (SectionsViewModel != null)
            {
                SectionsViewModel.RefreshResults(affectedItems);
            }
        }

        /// <summary>
        /// This method delete results on all check sections.
        /// </summary>
        public void DeleteResultAllSection()
        {
            // Removes results from every section in the project; the returned items drive the list
            // refresh at the end.
            var affectedItems = Project.DeleteResultAllSections();

            if (ModelCache != null)
            {
                // Both caches are cleared at once instead of evicting one master at a time,
                // because every section has lost its results.
                ModelCache.CalcModelCache.Clear();
                ModelCache.GeomModelCache.Clear();
            }

            if (Project.ProjectResults.ResultValidationService != null)
            {
                // Validation is reset for the whole structure with ResultType.NONE, matching the
                // removal of all section results.
                Project.ProjectResults.ResultValidationService.InvalidateResOnWholeStructure(ResultType.NONE);
            }

            if (SectionsViewModel != null)
            {
                // refresh concrete list - update result and in section;
                SectionsViewModel.RefreshResults(affectedItems);
            }
        }

        /// <summary>
        /// This method update loads in sections of member.
        /// </summary>
        /// <param name="member"></param>
        /// <param name="arg"></param>
        public void UpdateLoadsOnMember(ICheckMember member, PropertyChangedEventArgs arg)
        {
            // Refreshes stored loads of every project section whose check member has the same Id
            // as the given member; a null member is ignored.
            if (member == null)
            {
                return;
            }

            // Read once outside the loop; the code expects the member to carry concrete member
            // data, since its MemberType is read for each matching section.
            IConcreteMemberData concreteData = member.GetAttribute<IConcreteMemberData>();
            foreach (ISingleCheckSection section in Project.Sections)
            {
                if (section != null && section.CheckMember.Id == member.Id)
                {
                    // Members of the load finite element type are treated as slabs, and their
                    // section extremes get force components zeroed by slab type.
                    if (member != null && concreteData.MemberType == MemberType.LOAD_FINITE_ELEMENT)
                    {
                        UpdateLoadsOnSlab(ref member, section);
                    }
                    else
                    {
                        ForwardedPropertyChangedEventArgs args = arg as ForwardedPropertyChangedEventArgs;
                        
                        // Staged sections are remapped only when the forwarded change is a
                        // TimeAxis property raised by a TimePoint, so other property changes on
                        // the member leave the loads as they are.
                        if (section is IStagedSection && args != null && args.OriginalArgs.PropertyName != null && args.OriginalArgs.PropertyName.Equals("TimeAxis")
                            && args.OriginalSender != null && args.OriginalSender is GALVENO.Services.Concrete.TimePoint)
                        {
                            UpdateLoadsOnStagedSection(ref member, section);
                        }
                    }
                }
            }
        }

        #region UpdateLoadsOnSlab
        /// <summary>
        /// Walks every extreme of the section and zeroes, for all four combination types, the force
        /// components the slab type does not use. Example: a two-way slab keeps Mx, My, Mxy, Qx and
        /// Qy but loses Nx, Ny and Nxy.
        /// </summary>
        private void UpdateLoadsOnSlab(ref ICheckMember member, ISingleCheckSection section)
        {
            IConcreteMemberData concreteData = member.GetAttribute<IConcreteMemberData>();
            // The section must be an ISectionBase; the cast to StandardSlabExtreme may give null
            // for other extreme kinds, and the helpers below skip those.
            foreach (ISectionExtremeBase sectionExtreme in (section as ISectionBase).SectionExtremes)
            {
                if (concreteData.TwoWaySlabType == TwoWaySlabType.TWO_WAY_SLAB)
                {
                    UpdateLoadsOnSlabType((sectionExtreme as StandardSlabExtreme), CombinationType.Fundamental);
                    UpdateLoadsOnSlabType((sectionExtreme as StandardSlabExtreme), CombinationType.Accidental);
                    UpdateLoadsOnSlabType((sectionExtreme as StandardSlabExtreme), CombinationType.Characteristic);
                    UpdateLoadsOnSlabType((sectionExtreme as StandardSlabExtreme), CombinationType.QuasiPermanent);
                }
                else if (concreteData.TwoWaySlabType == TwoWaySlabType.EACH_WAY_SLAB || concreteData.TwoWaySlabType == TwoWaySlabType.BEAM_OR_STRIP)
                {
                    // Each-way slabs and beams or strips are treated like walls: bending moments
                    // and shear forces are zeroed, and membrane forces are kept.
                    UpdateLoadsOnWallType((sectionExtreme as StandardSlabExtreme), CombinationType.Fundamental);
                    UpdateLoadsOnWallType((sectionExtreme as StandardSlabExtreme), CombinationType.Accidental);
                    UpdateLoadsOnWallType((sectionExtreme as StandardSlabExtreme), CombinationType.Characteristic);
                    UpdateLoadsOnWallType((sectionExtreme as StandardSlabExtreme), CombinationType.QuasiPermanent);
                }
            }
        }

        /// <summary>
        /// Zeroes the membrane forces Nx, Ny and Nxy of the common load for one combination type; a
        /// null extreme, or a combination without internal forces, is skipped.
        /// </summary>
        private void UpdateLoadsOnSlabType(StandardSlabExtreme sectionExtreme, CombinationType combinationType)
        {
            if (sectionExtreme != null)
            {
                IInternalForceMember2D internalForce = sectionExtreme.LoadsInSlab.GetInternalForces(combinationType, LoadType.COMMON);
                if (internalForce != null)
                {
                    internalForce.Nx = 0;
                    internalForce.Ny = 0;
                    internalForce.Nxy = 0;
                }
            }
        }

        /// <summary>
        /// Zeroes the bending moments Mx, My, Mxy and shear forces Qx, Qy of the common load for
        /// one combination type; null inputs are skipped as in the slab helper.
        /// </summary>
        private void UpdateLoadsOnWallType(StandardSlabExtreme sectionExtreme, CombinationType combinationType)
        {
            if (sectionExtreme != null)
            {
                IInternalForceMember2D internalForce = sectionExtreme.LoadsInSlab.GetInternalForces(combinationType, LoadType.COMMON);
                if (internalForce != null)
                {
                    internalForce.Mx = 0;
                    internalForce.My = 0;
                    internalForce.Mxy = 0;
                    internalForce.Qx = 0;
                    internalForce.Qy = 0;
                }
            }
        }
        #endregion

        #region UpdateLoadsOnStagedSection 
        /// <summary>
        /// Reads the member's time axis at the section's design time axis index; the section must
        /// be a StagedSection, because its action stages are read directly.
        /// </summary>
        private void UpdateLoadsOnStagedSection(ref ICheckMember member, ISingleCheckSection section)
        {
            ITimeAxis timeAxis = member.GetAttribute<IConcreteMemberData>().GetTimeAxis(section.DesignMemberTimeAxisIndex);       
            List<ITimePoint> deleteTime = new List<ITimePoint>();
            // The earliest time point is skipped, so it is never offered as a target; each later
            // point that no permanent load references is collected.
            foreach (ITimePoint time in timeAxis.Times.OrderBy(c => c.Time).Skip(1))
            {
                if (!((section as StagedSection).ActionStages.PermanentLoad.Any(c => c.Time.Equals(time))))
                {
                    deleteTime.Add(time);
                }
            }

            List<InputLoad> newPermanentLoaad = new List<InputLoad>();
            // Collects permanent loads whose time value is not found among the axis time points,
            // meaning their time point was changed or removed.
            foreach (InputLoad load in (section as StagedSection).ActionStages.PermanentLoad)
            {
                if (!timeAxis.Times.Any(c => c.Time.Equals(load.Time.Time)))
                {
                    newPermanentLoaad.Add(load);
                }
            }

            // The load is remapped only when exactly one time point and one load are unmatched.
            // Example: axis times 0, 28 and 60 with loads at 28 and 90 give one free point (60)
            // and one orphan load (90), so the load takes time 60. Two or more unmatched on either
            // side leave everything unchanged.
            if (deleteTime.Count == 1 && newPermanentLoaad.Count == 1 && deleteTime.Count > 0 && newPermanentLoaad.Count > 0)
            {
                newPermanentLoaad.FirstOrDefault().Time = deleteTime.FirstOrDefault().Time;
            }
        }
        #endregion 
        #endregion

        #region Window properties
        /// <summary>
        /// Restore layout tooltip.
        /// </summary>
        public static String RestoreLayoutToolTip
        {
            // Inserts the application display name into the localized tooltip format string.
            get
            {
                return string.Format(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.RestoreLayoutToolTip, IdeaConcreteName);
            }
        }

        /// <summary>
        /// Window title — concatenation of title and filename.
        /// </summary>
        public string WindowTitle
        {
            // Built again on every read, so a binding shows a new file name or path only after
            // this property is raised as changed.
            get
            {
                // 64 BIT
                string bit64 = OSHelper.IsProcess64() ? "(64bit)" : string.Empty;

                string windowTitle = IdeaConcreteName + bit64;

                if (Project != null && Project.ProjectData != null)
                {
                    // A null or empty project file name adds nothing, so an unsaved project shows
                    // only the application name.
                    string name = Project.ProjectFileName;
                    // jmeno
                    if (!string.IsNullOrEmpty(name))
                    {
                        windowTitle += " - " + name;
                    }

                    // cesta
                    if (Project.RcsModeler.GetFunctionality().Any(c=>c == RcsFuncion.PART_OF_MSS))
                    {
                        string path = System.IO.Path.GetDirectoryName(Project.ProjectPathName);
                        if (!string.IsNullOrEmpty(path))
                        {
                            windowTitle += " (" + path + ")";
                        }
                    }
                }

                return windowTitle;
            }
        }
        #endregion

        #region ConcreteName
        /// <summary>
        /// Display name of the application: the TDDetailedCheck application resource when present
        /// and not empty, otherwise the localized resource of this assembly.
        /// </summary>
        internal static string IdeaConcreteName
        {
            get
            {
                string windowTitle = GetResourceString("TDDetailedCheck");

                if (string.IsNullOrEmpty(windowTitle))
                {
                    windowTitle = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.IDEAConcrete;
                }

                return windowTitle;
            }
        }
        #endregion

        #region dim lines setting
        /// <summary>
        /// Dimension line settings for the cross-section, bar and tendon drawings, held as separate
        /// view models so each drawing can be set up on its own.
        /// </summary>
        public DimLinesSettingVM CssDimLineSettingVM { get; set; }

        public DimLinesSettingVM BarDimLineSettingVM { get; set; }

        public DimLinesSettingVM TendonDimLineSettingVM { get; set; }
        #endregion

        #region Resources
        /// <summary>
        /// Looks the key up in the application resources and returns its string form, or an empty
        /// string when no resource is found; Application.Current must exist.
        /// </summary>
        private static string GetResourceString(string name)
        {
            string resource = String.Empty;
            object fromApp = Application.Current.TryFindResource(name);
            if (fromApp != null)
            {
                resource = fromApp.ToString();
            }
            return resource;
        }
        #endregion

        #region TendonProperties
        /// <summary>
        /// This method determines, if tendons properties in Tree are OK results tab.
        /// </summary>
        public Visibility TendonPropertiesVisibility
        {
            get
            {
                // With no selected section, both property groups are hidden.
                if (SelectedSingleCheckSection == null)
                {
                    return Visibility.Collapsed;
                }

                // Tendon properties are shown only when the selected section's reinforced section
                // has at least one tendon layer; the next property uses the opposite test, so one
                // of the two groups is visible.
                return SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// This method determines, if concrete and reinforcement properties in Tree are OK results tab.
        /// </summary>
        public Visibility ConcreteAndReinforcementPropertiesVisibility
        {
            get
            {
                if (SelectedSingleCheckSection == null)
                {
                    return Visibility.Collapsed;
                }       

                return SelectedSingleCheckSection.ReinfSection.TendonLayers.Count <= 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        #region Visibility buttons  
        /// <summary>
        /// This method determines vievState fo the buttons in Ribbon.
        /// </summary>
        /// <returns>ConcServicePresentStateEnum</returns>
        private ConcServicePresentStateEnum GetControlerStateInclResult()
        {
            // In the AllResults state the ribbon follows the result tab that is selected inside
            // it; without that tab view model the raw controller state is used.
            return (ControlerState == ConcServicePresentStateEnum.AllResults && allResultTabsVM != null) ? allResultTabsVM.SelectedResultState : ControlerState;
        }

        /// <summary>
        /// This property determines default visibility for Ribbon button.
        /// </summary>
        public VisibilityRibbon DefaultVisibilityRibbon
        {
            get
            {
                // With no project loaded, a default-constructed VisibilityRibbon is returned.
                if (Project == null)
                {
                    return new VisibilityRibbon();
                }

                // Reads the concrete data of the selected section's member and checks accidental
                // combinations across the whole project, not only the selected section.
                IConcreteMemberData conc = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
                bool existAccidentalCombination = ExistAccidentalCombination();

                return new VisibilityRibbon(GetControlerStateInclResult(), Project.ProjectData.Code, PresentationGraphs,
                    SelectedSingleCheckSection is StagedSectionExtreme, (SelectedSingleCheckSection is StandardSlabExtreme), conc.MemberType, (SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0),
                    existAccidentalCombination, Project.ResultPresentationSetting.TypePresentResultCapacity, (Project.ConcreteSetup as IConcSetup).TypeSLSCalculation);
            }
        }

        /// <summary>
        /// This property determines default visibility for View  button.
        /// </summary>
        public ViewVisibilityButton DefaultVisibilityViewButton
        {
            get
            {
                // With no project loaded, default visibility is returned; otherwise visibility
                // follows the result state, code, staged-section type, short-term stiffness
                // setting and concrete member data.
                if (Project == null)
                {
                    return new ViewVisibilityButton();
                }

                IConcreteMemberData conc = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
                return new ViewVisibilityButton(GetControlerStateInclResult(), Project.ProjectData.Code, SelectedSingleCheckSection is StagedSectionExtreme,
                    Project.ResultPresentationSetting.ShowStiffnessShort, conc.MemberType, Project.ProjectDataConcrete, conc);
            }
        }

        /// <summary>
        /// This property determines default visibility for Results button.
        /// </summary>
        public RibbonVisibilityButton DefaultVisibilityRibbonButton
        {
            get
            {
                // Any missing piece of project, presentation or tendon data falls back to default
                // button visibility, so the constructor below never receives nulls from these
                // sources.
                if (Project == null || Project.ProjectData == null || Project.ResultPresentationSetting == null ||
                    SelectedCheckSection.ReinfSection == null || SelectedCheckSection.ReinfSection.TendonLayers == null || Project.ProjectDataConcrete == null)
                {
                    return new RibbonVisibilityButton();
                }

                IConcreteMemberData conc = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
                // Fundamental and accidental flags come from the selected section only, unlike the
                // ribbon, which scans all sections for accidental loading.
                bool fundamenatalCombi = UseFundamenatalCombi();
                bool accidentalCombi = UseAccidentalCombi();

                return new RibbonVisibilityButton(GetControlerStateInclResult(), Project.ProjectData.Code, SelectedSingleCheckSection is StagedSectionExtreme,
                    Project.ResultPresentationSetting.ShowStiffnessShort, PresentationGraphs, (SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0),
                    conc.MemberType, fundamenatalCombi, accidentalCombi, Project.ProjectDataConcrete, conc);
            }
        }

        #region properties getter for views of buttons

        /// <summary>
        /// This property determines choosen visibility VisibilityViewButton.
        /// </summary>
        public VisibilityRibbon VisibilityGroupRibbon
        {
            get
            {
                // While no value has been stored, the default is computed again on each read, so
                // it follows the current selection and project.
                return visibilityGroupRibbon == null ? DefaultVisibilityRibbon : visibilityGroupRibbon;
            }

            set
            {
                // The first stored value replaces the default without raising PropertyChanged;
                // later values raise it only when they differ by Equals, so assigning an equal
                // object does not repaint the ribbon.
                if (visibilityGroupRibbon == null)
                {
                    visibilityGroupRibbon = value;
                }
                else if (!visibilityGroupRibbon.Equals(value))
                {
                    visibilityGroupRibbon = value;
                    OnPropertyChanged("VisibilityGroupRibbon");
                }
            }
        }

        /// <summary>
        /// This property determines choosen visibility VisibilityViewButton.
        /// </summary>
        public ViewVisibilityButton VisibilityViewButton
        {
            get
            {
                // Same fallback as the ribbon group: the default is rebuilt on each read until a
                // value is stored.
                return visibilityViewButton == null ? DefaultVisibilityViewButton : visibilityViewButton;
            }

            set
            {
                // The first assignment is stored without notification; later ones notify only when
                // the new value is not Equal to the stored one.
                if (visibilityViewButton == null)
                {
                    visibilityViewButton = value;
                }
                else if (!visibilityViewButton.Equals(value))
                {
                    visibilityViewButton = value;
                    OnPropertyChanged("VisibilityViewButton");
                }
            }
        }

        /// <summary>
        /// This property determines choosen visibility of the Results button.
        /// </summary>
        public RibbonVisibilityButton VisibilityRibbonButton
        {
            get
            {
                // Same fallback and notification rules as the other two stored visibility objects.
                return visibilityRibbonButton == null ? DefaultVisibilityRibbonButton : visibilityRibbonButton;
            }

            set
            {
                if (visibilityRibbonButton == null)
                {
                    visibilityRibbonButton = value;
                }
                else if (!visibilityRibbonButton.Equals(value))
                {
                    visibilityRibbonButton = value;
                    OnPropertyChanged("VisibilityRibbonButton");
                }
            }
        }
        #endregion
        #endregion

        #region Private methods for visibility
        /// <summary>
        /// Returns true as soon as any extreme of any section in the project uses the accidental
        /// combination; section kinds other than the three standard or staged extremes are not
        /// counted.
        /// </summary>
        private bool ExistAccidentalCombination()
        {
            if (Project == null)
            {
                return false;
            }

            foreach (ISingleCheckSection section in Project.Sections)
            {
                if (section is ISectionBase)
                {
                    foreach (ISectionExtremeBase sectionExtreme in (section as ISectionBase).SectionExtremes)
                    {
                        if (sectionExtreme is StandardSectionExtreme)
                        {
                            // Standard and staged section extremes read their flags from
                            // LoadingInSection, and slab extremes read them from LoadingInSlab.
                            if ((sectionExtreme as StandardSectionExtreme).LoadingInSection.UseAccidental)
                            {
                                return true;
                            }
                        }
                        else if (sectionExtreme is StandardSlabExtreme)
                        {
                            if ((sectionExtreme as StandardSlabExtreme).LoadingInSlab.UseAccidental)
                            {
                                return true;
                            }
                        }
                        else if (sectionExtreme is StagedSectionExtreme && (sectionExtreme as StagedSectionExtreme).LoadingInSection.UseAccidental)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the fundamental combination flag of the selected section according to its extreme
        /// type; no selection, or another section type, gives false.
        /// </summary>
        private bool UseFundamenatalCombi()
        {
            if (SelectedSingleCheckSection != null)
            {
                if (SelectedSingleCheckSection is StandardSectionExtreme)
                {
                    return (SelectedSingleCheckSection as StandardSectionExtreme).LoadingInSection.UseFundamental;
                }
                else if (SelectedSingleCheckSection is StandardSlabExtreme)
                {
                    return (SelectedSingleCheckSection as StandardSlabExtreme).LoadingInSlab.UseFundamental;
                }
                else if (SelectedSingleCheckSection is StagedSectionExtreme)
                {
                    return (SelectedSingleCheckSection as StagedSectionExtreme).LoadingInSection.UseFundamental;
                }
            }

            return false;
        }

        /// <summary>
        /// Same dispatch as UseFundamenatalCombi, for the accidental combination flag of the
        /// selected section.
        /// </summary>
        private bool UseAccidentalCombi()
        {
            if (SelectedSingleCheckSection != null)
            {
                if (SelectedSingleCheckSection is StandardSectionExtreme)
                {
                    return (SelectedSingleCheckSection as StandardSectionExtreme).LoadingInSection.UseAccidental;
                }
                else if (SelectedSingleCheckSection is StandardSlabExtreme)
                {
                    return (SelectedSingleCheckSection as StandardSlabExtreme).LoadingInSlab.UseAccidental;
                }
                else if (SelectedSingleCheckSection is StagedSectionExtreme)
                {
                    return (SelectedSingleCheckSection as StagedSectionExtreme).LoadingInSection.UseAccidental;
                }
            }

            return false;
        }
        #endregion

        #region sectionView
        /// <summary>
        /// Raises change notifications for the three column flags so that the section list checks
        /// their visibility again after code or project settings change.
        /// </summary>
        internal void UpdateSectionListView()
        {
            OnPropertyChanged("ShowStatusColumn");
            OnPropertyChanged(nameof(ShowCoefficientNN_2_1));
            OnPropertyChanged(nameof(ShowFireResistancePosition));
        }

        public bool ShowCoefficientNN_2_1
        {
            get
            {
                // The column is shown only for the EN code; a missing project or any other code
                // hides it.
                if (Project == null)
                {
                    return false;
                }

                if (Project.ProjectData.Code != CountryCode.EN)
                {
                    return false;
                }

                IProjectDataConcreteEc2 projDataConcEC = Project.ProjectDataConcrete as IProjectDataConcreteEc2;
                // With EN1992-2 concrete data, all three switches must be on: EN1992-2, fatigue
                // check and fatigue annex NN. If the concrete data is not of the EN1992-2 type,
                // the column stays visible for EN.
                if (projDataConcEC != null)
                {
                    if (projDataConcEC.CodeEN1992_2 == false)
                    {
                        return false;
                    }

                    IProjectDataEc projectDataEC = Project.ProjectData.CodeDependentData as IProjectDataEc;
                    if (projectDataEC.FatigueCheck == false)
                    {
                        return false;
                    }

                    if (projectDataEC.FatigueAnnexNN == false)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool ShowFireResistancePosition
        {
            get
            {
                // The fire resistance position column needs a project with the EN code, EN1992-2
                // concrete data and the fire resistance check switched on.
                return Project != null && Project.ProjectData.Code == CountryCode.EN && Project.ProjectDataConcrete is IProjectDataConcreteEc2 && Project.ProjectData.FireResistanceCheck;
                
            }
        }

        public string CoefficientNN_2_1ToolTip
        {
            get
            {
                return UI.Services.Properties.Resources.FatigueSectionTypeTooltip;
            }
        }

        public string CoefficientNN_2_1Header
        {
            get
            {
                return UI.Services.Properties.Resources.FatigueSectionType;
            }
        }



        public bool ShowStatusColumn
        {
            get
            {
                if (Project == null)
                {
                    return false;
                }

                // The status column is shown only for the EN code together with the EN1992-3
                // setting in EN1992-2 concrete data.
                if (Project.ProjectData.Code != CountryCode.EN)
                {
                    return false;
                }

                IProjectDataConcreteEc2 projDataConcEC = Project.ProjectDataConcrete as IProjectDataConcreteEc2;
                if (projDataConcEC != null && projDataConcEC.CodeEN1992_3)
                {
                    return true;
                }

                return false;
            }
        }

        public string PositionToolTip
        {
            get
            {
                return UI.Services.Properties.Resources.HystrostaticPressure;
            }
        }

        public string Position
        {
            get
            {
                // The converter turns a value of 1 into a unit sign string in the current UI
                // culture, and this sign is shown in brackets after the hydrostatic pressure
                // header.
                PLConverter pl = new PLConverter();
                var dm = pl.Convert(1d, typeof(String), "htmlSign", System.Threading.Thread.CurrentThread.CurrentUICulture);
                return UI.Services.Properties.Resources.HystrostaticPressurehD + $" [{dm}]";
            }
        }
        #endregion
        #region recalculation
        public Visibility InternalForcesRecalculation
        {
            get
            {
                // The recalculation control appears only for staged section extremes; any other
                // selection, or none, collapses it.
                if (SelectedSingleCheckSection != null && SelectedSingleCheckSection is StagedSectionExtreme)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }
        #endregion

        /// <summary>
        /// Creates view models for objects shown in the reinforced section view, reaching the
        /// owning view model through a weak reference so the service does not keep it alive.
        /// </summary>
        internal class ReinfSectVMProvideService
        {
            private WeakReference outerObject;

            internal ReinfSectVMProvideService(SingleCheckViewModel outerObject)
            {
                this.outerObject = new WeakReference(outerObject);
            }

            internal object CreateViewModel(object presentedObject)
            {
                if (presentedObject is CssComponent)
                {
                    // Cross-section components are wrapped with the concrete data of the selected
                    // section's member and project data; any other object is returned unchanged
                    // and so serves as its own view model.
                    return new CssComponentViewModel(presentedObject as ICssComponent, OuterObject.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(),
                        OuterObject.Project.ProjectDataConcrete, OuterObject.Project.ContainerStorage, OuterObject.GetMatMprlToProjectControl());
                }

                return presentedObject;
            }

            internal SingleCheckViewModel OuterObject
            {
                get
                {
                    // Returns null once the owning view model has been collected; CreateViewModel
                    // reads it for each cross-section component.
                    return (SingleCheckViewModel)outerObject.Target;
                }
                set
                {
                    outerObject.Target = value;
                }
            }
        }
    }
    #endregion
}
