/*
 * Presents one single-check section to the UI as an observable collection of its extreme view
 * models, which are also kept in a map keyed by Id, and exposes the section's editable settings
 * and overall check result. The constructor subscribes to the section's extremes, to the project's
 * section, check-member and reinforced-section containers, and to the current check member. Each
 * of these changes rebuilds the choice lists offered for check member and reinforced section.
 * RefreshResults loads fresh results into the extremes and then picks one extreme's results to
 * stand for the whole section; GetOverallResult builds the overall check from those results on
 * first use and caches it. Deintialization detaches the handlers and releases the extremes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Results;
using CI.ConcreteResults;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Results.Checks;
using GALVENO.Services;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using GALVENO.Results.Checks.ConcreteCheckItems;
using GALVENO.Results.Checks.ConcreteMaterialCheck;
using GALVENO.UI.ProjectData;
using Prism.Commands;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject
{
	/// <summary>
	/// Derives from ObservableCollection so the extremes can be bound directly as a list. It also
	/// declares its own public PropertyChanged event, which NotifyPropertyChanged raises. That
	/// event is separate from the one the collection raises through OnPropertyChanged.
	/// </summary>
	public class SectionViewModel : ObservableCollection<ISectionExtremeViewModel>, ISectionViewModel, INotifyPropertyChanged, IPropertyDataChanged
	{
        private GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section;
        private GALVENO.Concrete.SingleCheckProject.SingleCheckProject project;
	    private IContainerStorage contStorage;
	    /// <summary>
	    /// Maps each extreme's section Id to its view model. It must stay in step with the
	    /// collection's items, so every add, remove and clear touches both.
	    /// </summary>
	    private IDictionary<int, ISectionExtremeViewModel> sectionExtremesViewMap;
	    /// <summary>
	    /// Backing field for SelectedSectionExtreme. It starts at the first map entry, or null when
	    /// the map is empty.
	    /// </summary>
	    private ISectionExtremeViewModel selectedSectionExtreme;
        private IContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection> containerSections;
        private IContainer<ICheckMember> containerCheckMembers;
        private IContainer<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection> containerReinfSections;
        /// <summary>
        /// Filtered choice lists for check member and reinforced section. Each rebuild replaces the
        /// instance rather than clearing it, so bindings pick up the new list only through the
        /// ContainerCheckMember or ContainerReinfSection notification.
        /// </summary>
        private ObservableCollection<ICheckMember> newContainerCheckMember = new ObservableCollection<ICheckMember>();
	    private ObservableCollection<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection> newContainerReinfSection = new ObservableCollection<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>();

        /// <summary>
        /// Held weakly so this view model does not keep the main view model alive. IsStandAloneRCS
        /// and the ReinfSection setter both handle the case where the target has been collected.
        /// </summary>
        private WeakReference mainViewModel; 

	    /// <summary>
	    /// The map must hold the view models of the section's extremes; the base constructor copies
	    /// its values into this collection. The section must be an ISectionBase and must have a
	    /// check member, because both are dereferenced without checks.
	    /// </summary>
	    public SectionViewModel(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, IDictionary<int,ISectionExtremeViewModel> sectionExtremesVM, GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, SingleCheckViewModel mainViewModel)
			: base(sectionExtremesVM.Values)
	    {
            this.mainViewModel = new WeakReference(mainViewModel);

            Section = section;
	        this.project = project;
            ((ISectionBase)Section).SectionExtremes.CollectionChanged += OnSectionCollectionChanged;

            sectionExtremesViewMap = sectionExtremesVM;
	        contStorage = project.ContainerStorage;
	        // On an empty map, FirstOrDefault yields a default pair whose Value is null, so
	        // nothing is selected until the getter falls back.
	        selectedSectionExtreme = sectionExtremesVM.FirstOrDefault().Value;

            containerSections = contStorage.GetContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>();
	        containerCheckMembers = contStorage.GetContainer<ICheckMember>();
	        containerReinfSections = contStorage.GetContainer<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>();

	        // Only the concrete Container type exposes CollectionChanged. Other IContainer
	        // implementations are read but not watched.
	        if (containerSections is Container<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>)
	            (containerSections as Container<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>).CollectionChanged += OnChangeContainer;

	        if (containerCheckMembers is Container<ICheckMember>)
	            (containerCheckMembers as Container<ICheckMember>).CollectionChanged += OnChangeContainer;

	        if (containerReinfSections is Container<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>)
	            (containerReinfSections as Container<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>).CollectionChanged += OnChangeContainer;

	        // Built here so the choice lists exist before the view binds. Later rebuilds come from
	        // the container and member handlers.
	        GenerateNewContainerCheckMember();
            GenerateNewContainerReinfSection();

	        ((Section.CheckMember as INotifyPropertyChanged)).PropertyChanged += OnMemberDataChanged;
            overallResult = null;
	    }

	    /// <summary>
	    /// Reverses the constructor's subscriptions so the shared containers and the check member
	    /// stop referencing this instance, then empties the view model. Afterwards Section is null,
	    /// so members that dereference section will fail.
	    /// </summary>
	    public void Deintialization()
	    {
            if (Section != null && Section.CheckMember != null)
	            ((Section.CheckMember as INotifyPropertyChanged)).PropertyChanged -= OnMemberDataChanged;

	        if (containerReinfSections is Container<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>)
	            (containerReinfSections as Container<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>).CollectionChanged -= OnChangeContainer;

	        if (containerCheckMembers is Container<ICheckMember>)
	            (containerCheckMembers as Container<ICheckMember>).CollectionChanged -= OnChangeContainer;

	        if (containerSections is Container<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>)
	            (containerSections as Container<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>).CollectionChanged -= OnChangeContainer;


            ((Section as ISectionBase).SectionExtremes).CollectionChanged -= OnSectionCollectionChanged;
            Section = null;
            // ClearItems releases each extreme by walking the map, so it must run before the map
            // is cleared; in the other order nothing would be released.
            ClearItems();
            sectionExtremesViewMap.Clear();
	        overallResult = null;
	    }

        /// <summary>
        /// Creates the view model for the section.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="project">The project.</param>
        /// <param name="mainViewModel">The main view model.</param>
        /// <returns></returns>
        public static SectionViewModel CreateInstance(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, SingleCheckViewModel mainViewModel)
        {
            var newSectionMap = new Dictionary<int, ISectionExtremeViewModel>();
            // The direct cast throws if the section is not a SectionBase, and Add throws if two
            // extremes share an Id.
            CreateSectionsViewModels(((GALVENO.Concrete.SingleCheckProject.SectionBase)section).SectionExtremes, project, item =>
            {
                newSectionMap.Add(item.Section.Id, item);
            });

            return new SectionViewModel(section, newSectionMap, project, mainViewModel);
        }

        /// <summary>
        /// Wraps each ISingleCheckSection among sections in an extreme view model, together with
        /// its current results, and passes it to action; items of other types are skipped. Whether
        /// the modeler offers ChangeCalcSetup is passed to each extreme view model.
        /// </summary>
        private static void CreateSectionsViewModels(System.Collections.IEnumerable sections, GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, CI.Common.MultiMethods.Delegates.Action<ISectionExtremeViewModel> action)
        {
            foreach (var sectionExtreme in sections.OfType<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>().ToList())
            {
                IResultInSectionProvider results = project.ProjectResults.GetResultsInSection(sectionExtreme, false);
                action(new SectionExtremeViewModel(sectionExtreme, project.ProjectData, project.ProjectDataConcrete, results,
                    project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ChangeCalcSetup), project.ConcreteSetup));
            }
        }

		public delegate void SelectionChangeEventHandler(object sender, ISectionExtremeViewModel section);

		/// <summary>
		/// Raised by the SelectedSectionExtreme setter with the new selection; it is never raised
		/// for a null selection.
		/// </summary>
		public event SelectionChangeEventHandler SelectionChanged;


        /// <summary>
        /// Gets or sets the selected section extreme.
        /// </summary>
        /// <value>The selected section extreme.</value>
        public ISectionExtremeViewModel SelectedSectionExtreme
        {
            get
            {
                // Falls back to the first extreme when nothing is selected, for example when the
                // constructor got an empty map and extremes were added later. This assignment
                // raises no event.
                if (selectedSectionExtreme == null && Count > 0)
                {
                    selectedSectionExtreme = this.FirstOrDefault();
                }

                return selectedSectionExtreme;
            }
            set
            {
                // Setting the same value raises nothing. Setting null clears the selection without
                // any notification.
                if (selectedSectionExtreme == value)
                    return;
                selectedSectionExtreme = value;
                if (selectedSectionExtreme != null)
                {
                
                    var selChangeEvent = SelectionChanged;
                    if (selChangeEvent != null) selChangeEvent(this, selectedSectionExtreme);
                    // The change is raised through both the collection's OnPropertyChanged and
                    // this class's own PropertyChanged event, so listeners on either see it.
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedSectionExtreme"));
                    NotifyPropertyChanged("SelectedSectionExtreme");
                }

            }
        }


	    /// <summary>
	    /// Gets or sets the section.
	    /// </summary>
	    /// <value>
	    /// The section.
	    /// </value>
	    public GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection Section
	    {
	        get { return section; }
            set
            {
                section = value;
            }
	    }

	    /// <inheritdoc />
	    public IResultInSectionProvider ResultsInSection
	    {
	        get { return resultsInSection; }
	        // Setting it, even to the same provider, drops the cached overall result, so
	        // GetOverallResult rebuilds it from the new provider.
	        set
	        {
	            resultsInSection = value;
	            overallResult = null;
	        }
	    }

	    public SingleCheckProjectResults ProjectResults
	    {
            get { return project.ProjectResults; }
	    }

	    public IContainerStorage ContStorage
	    {
            get { return contStorage;}
	    }

        public IContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection> ContainerSections
        {
            get { return containerSections; }
            set { containerSections = value; }
        }

	    public IContainer<ICheckMember> ContainerCheckMembers
        {
            get { return containerCheckMembers; }
            set { containerCheckMembers = value; }
        }

	    public IContainer<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection> ContainerReinfSections
	    {
	        get { return containerReinfSections; }
	        set { containerReinfSections = value; }
	    }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                if (section == null)
                    return string.Empty;

                return section.Description;
            }
            set
            {
                // The notification goes through the section model rather than this view model. The
                // setter needs a non-null section.
                section.Description = value;
                ((IPropertyDataChanged)section).NotifyPropertyChanged("Description");
            }
        }

		/// <summary>
		/// Gets or sets the check member.
		/// </summary>
		/// <value>
		/// The check member.
		/// </value>
	    public ICheckMember CheckMember
	    {
	        get { return section.CheckMember; }
	        // Null and the current member are ignored. The member-data handler moves from the old
	        // member to the new one, so only the current member's changes trigger list rebuilds.
	        // MemberData is notified too because it is read from the member.
	        set
	        {
	            // nese s nov CheckMember?
	            if (section.CheckMember != value && value != null)
	            {
	                var oldMember = section.CheckMember as INotifyPropertyChanged;
	                if (oldMember != null)
	                    oldMember.PropertyChanged -= OnMemberDataChanged;
	                section.CheckMember = value;
	                var newMember = value as INotifyPropertyChanged;
	                if (newMember != null)
	                    newMember.PropertyChanged += OnMemberDataChanged;
	                NotifyPropertyChanged("CheckMember");
	                NotifyPropertyChanged("MemberData");
	                ((IPropertyDataChanged)section).NotifyPropertyChanged("CheckMember");
	                // The reinforced-section choices are filtered by the member's type, so they
	                // are rebuilt for the new member.
	                GenerateNewContainerReinfSection();
	            }
	        }
	    }

	    public string CheckMemberName
	    {
            // A member named M1 whose member data converts to the text T gives "M1 (T)"; if the
            // conversion returns null, it gives "M1 ()".
            get { return CheckMember.Name + " (" + (new ConcreteMemberDataConverter().Convert(MemberData, typeof(string), "MemberType", null)??"") + ")"; }
	    }

        /// <summary>
        /// The setter is empty, so the value always comes from the current check member's
        /// IConcreteMemberData attribute, or is null when there is no section or member.
        /// </summary>
        public IConcreteMemberData MemberData
	    {
	        get
	        {
                if (section == null || section.CheckMember == null)
	                return null;

	            return section.CheckMember.GetAttribute<IConcreteMemberData>();
	        }
            set { }
	    }

        /// <summary>
        /// Counts as stand-alone when no main view model was given or it has been collected. The
        /// choice-list builders filter the project's containers only in this mode; otherwise they
        /// offer just the current item.
        /// </summary>
        private bool IsStandAloneRCS
        {
            get
            {
                if (mainViewModel == null)
                    return true;
                if (mainViewModel.Target == null)
                    return true;

                return (mainViewModel.Target as SingleCheckViewModel).IsStandAloneRCS;
            }
        }
		/// <summary>
		/// Gets or sets the reinforced section.
		/// </summary>
		/// <value>
		/// The reinforced section.
		/// </value>
        public GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection ReinfSection
        {
	        get { return section.ReinfSection; }
	        // Unlike CheckMember, this setter accepts null. IsReinfSectionEnable depends on the
	        // reinforced section's type, so it is notified along with it.
	        set
	        {
	            // nese s nov ReinfSection?
	            if (section.ReinfSection != value)
	            {
	                section.ReinfSection = value;
	                NotifyPropertyChanged("ReinfSection");
	                NotifyPropertyChanged("IsReinfSectionEnable");
	                ((IPropertyDataChanged) section).NotifyPropertyChanged("ReinfSection");
                    ((IPropertyDataChanged) section).NotifyPropertyChanged("IsReinfSectionEnable");
	                // The check-member filter looks at whether the reinforced section has a
	                // cross-section and how many sections share it, so that list is rebuilt after
	                // the change.
	                GenerateNewContainerCheckMember();
				// If the main view model has been collected, only this view model is updated.
				var mainVm = mainViewModel != null ? mainViewModel.Target as SingleCheckViewModel : null;
				if(mainVm != null)
				{
					mainVm.NavigateCssCommand.RaiseCanExecuteChanged(); 
					 mainVm.RefreshReinfSectionContainer(); 
				}
	            }
	        }
        }

	    public string ReinfSectionName
	    {
            get { return ReinfSection.Name; }
	    }

	    public double CheckValue
	    {
	        // Returns 0 when no overall result exists, which is also the case while
	        // ResultsInSection is null.
	        get
	        {
                IResultCheckBase resultCheck = GetOverallResult();
	            if (resultCheck == null)
	                return 0;

                return resultCheck.CheckValue;
	        }
	    }

	    public CheckResult Result
	    {
	        get
	        {
                IResultCheckBase resultCheck = GetOverallResult();
	            if (resultCheck ==  null)
	                return CheckResult.NotAvailable;

                return resultCheck.Result;
	        }
	    }

	    public System.Collections.IEnumerable CheckResults
	    {
	        // Treats the overall result as a ResOverallCheck. Returns null when there is no
	        // section or no result yet.
	        get
	        {
	            if (Section == null)
	            {
	                return null;
	            }

                IResultCheckBase resultCheck = GetOverallResult();
	            if (resultCheck == null)
	            {
	                return null;
	            }

	            return (resultCheck as ResOverallCheck).OverallList;
	        }
	    }

	    public bool IsCalculated
	    {
            // True once RefreshResult has chosen results for the section and an overall result
            // could be built from them.
            get { return GetOverallResult() != null; }
	    }

	    public System.Collections.IEnumerable ContainerCheckMember
	    {
	        get { return newContainerCheckMember; }
	    }

	    public System.Collections.IEnumerable ContainerReinfSection
	    {
	        get { return newContainerReinfSection; }
	    }

	    public bool IsPropertyEnable
	    {
	        // This and the other enable flags query the modeler's functionality list on every
	        // read. Each is true only when ChangeCalcSetup is offered.
	        get { return project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ChangeCalcSetup); }
	    }

        public bool IsReinfSectionEnable
        {
            // Also false when a tapered reinforced section belongs to a zone section, so that
            // pairing cannot be changed here.
            get { return project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ChangeCalcSetup) && !((section.ReinfSection is ITaperedReinfSection) && ((section is ISectionInZone))); }
        }

        public bool IsEnabledCoefficientNN_2_1
        {
            get { return project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ChangeCalcSetup); }
        }
		
	    public bool IsEnabledFireResistancePosition
        {
            get { return project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ChangeCalcSetup); }
        }

	    public IProjectDataConcrete ProjectDataConcrete
	    {
	        get { return project.ProjectDataConcrete; }
	    }

	    public IProjectData ProjectData
	    {
	        get { return project.ProjectData; }
	    }

	    public double Position
	    {
	        // Position, SectionType and FireSectionPosition each write through to the section as
	        // ISectionBase and notify both this view model and the section model.
	        get { return (section as ISectionBase).Position; }
	        set
	        {
	            (section as ISectionBase).Position = value;
	            NotifyPropertyChanged("Position");
                ((((ISectionBase) section) as IPropertyDataChanged))
                    .NotifyPropertyChanged("Position");
            }
	    }

	    public SectionType SectionType
	    {
	        get { return (section as ISectionBase).SectionType; }
	        set
	        {
	            (section as ISectionBase).SectionType = value;
	            NotifyPropertyChanged("SectionType");
				((((ISectionBase) section) as IPropertyDataChanged))
                    .NotifyPropertyChanged("SectionType");
            }
	    }

	    public FireSectionPosition FireSectionPosition
	    {
	        get { return (section as ISectionBase).FireSectionPosition; }
	        set
	        {
	            (section as ISectionBase).FireSectionPosition = value;
	            NotifyPropertyChanged("FireSectionPosition");
                ((((ISectionBase) section) as IPropertyDataChanged))
					.NotifyPropertyChanged("FireSectionPosition");
	        }
	    }

        public System.Windows.Visibility VisibilityFireResistancePosition
        {
            // Visible only for columns, unclassified walls and baseplates. Hidden, rather than
            // Collapsed, keeps the layout space reserved. MemberData must be non-null.
            get
            {
                if (MemberData.MemberType == MemberType.Column || MemberData.MemberType == MemberType.WallUnclassificated
                    || MemberData.MemberType == MemberType.Baseplate)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// A section with extremes refreshes each of its extremes; any other section is refreshed
        /// directly. Each RefreshResult call also re-evaluates the section-level results.
        /// </summary>
        public void RefreshResults(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
	    {
            ISectionBase secBase = section as ISectionBase;
	        if (secBase != null)
	        {
	            foreach (ISectionExtremeBase sectionExtreme in secBase.SectionExtremes)
	            {
                    RefreshResult(sectionExtreme);
	            }
	        }
            else
                RefreshResult(section);
        }

        /// <summary>
        /// Updates one extreme view model with fresh results, then chooses again which extreme's
        /// results represent the whole section. Ids not in the map are ignored.
        /// </summary>
        private void RefreshResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
        {
            if (!sectionExtremesViewMap.ContainsKey(section.Id))
                return;

            var reViewModel = sectionExtremesViewMap[section.Id];

            reViewModel.ResultsInSection = project.ProjectResults.GetResultsInSection(section, false);
            reViewModel.NotifyPropertyChanged();

            if (section != null && section.CheckMember != null)
            {
                var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
                if(memberData != null)
                    memberData.GetCalculationSetup();
            }
            
            // Cleared first so the section shows no result unless every extreme turns out to be
            // calculated below.
            ResultsInSection = null;

            // Counts extremes with no result, or with a ResOverallCheck whose IsAllCalculated is
            // false. Any such extreme leaves the section without results.
            var calculable = sectionExtremesViewMap.Values.Where(c =>
            {
                IResultCheckBase result = c.GetOverallResult();
                return result == null || !((result as ResOverallCheck).IsAllCalculated);
            }).Count();

            if (calculable == 0)
            {
                // Takes the extreme with the highest CheckValue. For example, values 0.4, 0.9 and
                // 0.7 select the 0.9 extreme.
                var minExtreme = sectionExtremesViewMap.Values.OrderByDescending(c =>
                {
                    return c.GetOverallResult().CheckValue;
                }).FirstOrDefault();

                if (minExtreme != null && minExtreme.ResultsInSection != null)
                {
                    CheckResult resultCheck = minExtreme.GetOverallResult().Result;
                    // If that extreme failed, the first extreme that passed with OK or WarningOK
                    // is used instead, provided it has results. For example, 0.9 NotOK and 0.4 OK
                    // give the section the 0.4 extreme's results.
                    if (resultCheck == CheckResult.NotOK || resultCheck == CheckResult.NotOKLimitCurve)
                    {
                        var passedResult = sectionExtremesViewMap.Values.Where(c =>
                        {
                            var result = c.GetOverallResult().Result;
                            return result == CheckResult.OK || result == CheckResult.WarningOK;
                        }).FirstOrDefault();

                        if (passedResult != null && passedResult.ResultsInSection != null)
                        {
                            minExtreme = passedResult;
                        }
                    }
                    // Setting ResultsInSection also resets the cached overall result.
                    ResultsInSection = minExtreme.ResultsInSection;
                }
            }
        }

        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        protected void OnChangeContainer(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change in a watched container can change which members and reinforced sections
            // are valid choices, so both lists are rebuilt.
            GenerateNewContainerCheckMember();
            GenerateNewContainerReinfSection();
        }

	    protected void OnMemberDataChanged(object sender, PropertyChangedEventArgs e)
	    {
	        // Any property change on the current member rebuilds both lists, because its member
	        // type drives their filters.
	        GenerateNewContainerCheckMember();
            GenerateNewContainerReinfSection();
	    }

	    /// <summary>
	    /// Rebuilds the check-member choices. Without a section or member the list stays empty;
	    /// outside stand-alone mode it holds only the current member.
	    /// </summary>
	    protected void GenerateNewContainerCheckMember()
	    {
	        newContainerCheckMember = new ObservableCollection<ICheckMember>();

	        // This early return replaces the list but raises no ContainerCheckMember notification.
	        if (containerCheckMembers == null)
	        {
	           return;
	        }

	        if (section != null && section.CheckMember != null)
	        {
	            if (IsStandAloneRCS)
	            {
	                IConcreteMemberData mbOrg;
	                if (section.CheckMember.GetAttribute(out mbOrg))
	                {
	                    // When the reinforced section has no cross-section, member type is
	                    // ignored, unless more than one section uses that reinforced section or
	                    // any section uses a 2D one. For example, a reinforced section without a
	                    // cross-section, used by one section, with no 2D sections present, lets
	                    // members of every type through.
	                    bool compareMemberType = section.ReinfSection.CrossSection == null;
	                    if (compareMemberType)
	                    {
	                        if (containerSections.GetElements().Values.Where(rs => rs.ReinfSection.Equals(section.ReinfSection)).Count() > 1)
	                            compareMemberType = false;

	                        if (containerSections.GetElements().Values.Where(rs => rs.ReinfSection is GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection2D).Count() > 0)
	                            compareMemberType = false;
	                    }

	                    foreach (ICheckMember member in containerCheckMembers.GetElements().Values)
	                    {
	                        // The current member is always kept and skips every filter below.
	                        if (member == CheckMember)
	                        {
	                            newContainerCheckMember.Add(CheckMember);
	                            continue;
	                        }

	                        var memberDataNew = member.GetAttribute<IConcreteMemberData>();

	                        // Standard sections exclude slabs, and standard slabs accept only
	                        // slabs.
	                        if (section is StandardSection && memberDataNew.MemberType == MemberType.Slab)
	                            continue;

	                        if (section is StandardSlab && memberDataNew.MemberType != MemberType.Slab)
	                            continue;

	                        // For a staged section, members already used by a non-staged section
	                        // are skipped, and unused members are skipped unless they are columns.
	                        if (section is StagedSection)
	                        {
	                            if (containerSections.FirstOrDefault(sec => sec.CheckMember == member &&
	                                                                           !(sec is StagedSection)) != null)
	                                continue;

	                            if (containerSections.FirstOrDefault(sec => sec.CheckMember == member) == null &&
	                                memberDataNew.MemberType != MemberType.Column)
	                                continue;
	                        }

	                        // For a non-staged section, members already used by a staged section
	                        // are skipped.
	                        if (!(section is StagedSection) &&
	                            containerSections.FirstOrDefault(sec => sec.CheckMember == member) != null &&
	                            containerSections.FirstOrDefault(
	                                sec => sec.CheckMember == member && sec is StagedSection) != null)
	                            continue;


	                        if (memberDataNew != null)
	                        {
	                            // Finally, the member type must match the current member's, unless
	                            // compareMemberType lifted that rule.
	                            if ((compareMemberType || memberDataNew.MemberType == mbOrg.MemberType))
	                            {
	                                newContainerCheckMember.Add(member);
	                            }
	                        }
	                    }
	                }
	            }
	            else
	            {
	                newContainerCheckMember.Add(CheckMember);
	            }
	        }

	        NotifyPropertyChanged("ContainerCheckMember");
	    }

	    /// <summary>
	    /// Rebuilds the reinforced-section choices in two passes. The empty, missing-member and
	    /// non-stand-alone cases behave as for the check-member list.
	    /// </summary>
	    protected void GenerateNewContainerReinfSection()
	    {
            newContainerReinfSection = new ObservableCollection<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>();

            if (containerReinfSections == null)
	        {
	            return;
	        }

	        if (section != null && section.CheckMember != null)
	        {
	            if (IsStandAloneRCS)
	            {
	                IConcreteMemberData mbOrg;
	                if (section.CheckMember.GetAttribute(out mbOrg))
	                {
	                    // First pass: reinforced sections already used by sections whose member
	                    // has the current member type, each added once.
	                    foreach (GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection sec in containerSections.GetElements().Values)
                        {
	                        if(sec.CheckMember.GetAttribute<IConcreteMemberData>().MemberType == mbOrg.MemberType && !newContainerReinfSection.Contains(sec.ReinfSection))
	                            newContainerReinfSection.Add(sec.ReinfSection);
	                    }

                        // Second pass: reinforced sections used by no section, added if they
                        // report themselves available for the current member type.
                        foreach (GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSect in containerReinfSections.GetElements().Values)
	                    {
	                        if((containerSections.GetElements().Values.Where(rs => rs.ReinfSection.Equals(reinfSect)).FirstOrDefault() == null) && !newContainerReinfSection.Contains(reinfSect))
	                        { 

	                            if (reinfSect.IsReinfSectionAvailableForMemberType(mbOrg.MemberType, true))
	                            {
	                                newContainerReinfSection.Add(reinfSect);
	                            }
	                        }
	                    }
	                }
	            }
	            else
	            {
	                newContainerReinfSection.Add(ReinfSection);
	            }
	        }

	        NotifyPropertyChanged("ContainerReinfSection");
	    }

        /// <summary>
        /// Keeps the collection and the map in step with the section's extremes. Add wraps the new
        /// items, Remove drops the matching view models by Id, and any other action, such as Reset
        /// or Replace, rebuilds from the section's full extremes list.
        /// </summary>
        private void OnSectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Add)
            {
                CreateSectionsViewModels(args.NewItems, project, item =>
                {
                    AddNewSection(item);
                });
            }
            else if (args.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection sectionExtreme in args.OldItems)
                {
                    ISectionExtremeViewModel seved;
                    if (sectionExtremesViewMap.TryGetValue(sectionExtreme.Id, out seved))
                    {
                        Remove(seved);
                        sectionExtremesViewMap.Remove(sectionExtreme.Id);
                    }
                }
            }
            else
            {
                ClearItems();
                sectionExtremesViewMap.Clear();

                CreateSectionsViewModels((Section as ISectionBase).SectionExtremes, project, item =>
                {
                    AddNewSection(item);
                });
            }
        }

        private void AddNewSection(ISectionExtremeViewModel item)
        {
            // Adds to both the collection and the map; a duplicate Id makes the map's Add throw.
            Add(item);

            sectionExtremesViewMap.Add(item.Section.Id, item);
        }

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Notifies the property changed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public void NotifyPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        protected override void ClearItems()
        {
            // Releases each SectionExtremeViewModel found in the map before the base clear; view
            // models of other types are not released.
            foreach (var item in this.sectionExtremesViewMap.Values.OfType<SectionExtremeViewModel>())
            {
                item.Release();
            }

            base.ClearItems();
        }
		#endregion

        /// <summary>
        /// Builds the overall check on first use from ResultsInSection. The settings come from the
        /// member data, the project data, whether the section is staged and whether the reinforced
        /// section has tendons. The result stays cached until ResultsInSection is set again; with
        /// no provider, the cache is cleared and null is returned.
        /// </summary>
        IResultCheckBase GetOverallResult()
        {
            if (ResultsInSection != null)
            {
                if(overallResult == null)
                {
                    var settings = new ResultProviderSettings(MemberData.GetCalculationSetup(), ProjectData,
                        ProjectDataConcrete, MemberData.MemberType, section is IStagedSection, ReinfSection.ExistTendon(), false, false);
                    overallResult = ResultsInSection.GetOverallResult(settings, true);
                }                
            }
            else
                overallResult = null;
            
            return overallResult;
        }

        /// <summary>
        /// Backing fields for ResultsInSection and for the cached overall result that
        /// GetOverallResult fills.
        /// </summary>
        private IResultInSectionProvider resultsInSection;

	    private IResultCheckBase overallResult;
	}
}
