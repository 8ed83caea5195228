/*
 * Keeps a single check window's view model in step with the data of its project. It listens for
 * property changes on the items of the project's containers (check members, sections and their
 * extremes, reinforced sections, setups, project data and materials) and on the load inputs of the
 * selected section, and turns each change into deleting stale results and refreshing the view. The
 * constructor binds three dependency properties to the view model, so WPF calls the static change
 * callbacks whenever the project, the selected section or its selected extreme changes. A project
 * change runs SetProjectObservers, which detaches earlier handlers through the project recorded in
 * observedProject and then attaches the handler pairs again. The collection-changed handlers hand
 * added and removed items to ObservableItemsTools, and Dispose removes the handlers again.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// ISingleCheckProjectObserver.
	/// Observer for the single check project.
	/// </summary>
	class SingleCheckProjectObserver : FrameworkElement, IDisposable
    {	    
	    #region Attributes, Dependency Properties
        /// <summary>
        /// Attributes viewModel.
        /// </summary>
	    private WeakReference viewModel;

        /// <summary>
        /// Attribute block loading section.
        /// </summary>
        private InputLoads inputLoads = null;

        /// <summary>
        /// Attribute block loading slab.
        /// </summary>
        private InputLoadsSlab inputLoadsSlab = null;

        /// <summary>
        /// Attribute block loading staged section.
        /// </summary>
        private InputLoadsStagedSectionExtreme inputLoadsStaged = null;

        /// <summary>
        /// Attribute InputLoadsActionStages section.
        /// </summary>
        private InputLoadsActionStages inputLoadsActionStages = null;

        /// <summary>
        /// Attribute observerIsSet.
        /// </summary> 
        private bool observerIsSet = false;

        /// <summary>
        /// Attribute observedProject.
        /// </summary>
        private SingleCheckProject observedProject = null;

        /// <summary>
        /// Bound in the constructor to SectionsViewModel.SelectedSection; SelectedSectionChanged
        /// hooks the load inputs of the new section and of its selected extreme.
        /// OnLoadingPropertyChanged also reads this value to find the section whose results it
        /// deletes.
        /// </summary>
        public static readonly DependencyProperty SelectedSectionProperty =
            DependencyProperty.Register("SelectedSection", typeof(ISectionViewModel), typeof(SingleCheckProjectObserver), new UIPropertyMetadata(null, SelectedSectionChanged));
        public ISectionViewModel SelectedSection
        {
            get { return (ISectionViewModel)GetValue(SelectedSectionProperty); }
            set { SetValue(SelectedSectionProperty, value); }
        }


        /// <summary>
        /// Bound to the selected extreme of the selected section and read only through its change
        /// callback, which hooks the load input of the new extreme when the user picks another
        /// extreme within the same section.
        /// </summary>
        public static readonly DependencyProperty SelectedSectionExtremeProperty =
            DependencyProperty.Register("SelectedSectionExtreme", typeof(ISectionExtremeViewModel), typeof(SingleCheckProjectObserver), new UIPropertyMetadata(null, SelectedSectionExtremeChanged));

        /// <summary>
        /// Bound to the view model's Project; each change of value reaches ProjectChanged and so
        /// runs SetProjectObservers again.
        /// </summary>
        public static readonly DependencyProperty ProjectProperty = DependencyProperty.Register(
            "Project", typeof(SingleCheckProject), typeof(SingleCheckProjectObserver), new UIPropertyMetadata(null, ProjectChanged));


	    // Get single check widow ViewModel.
        protected SingleCheckViewModel ViewModel => (SingleCheckViewModel)viewModel.Target;

        /// <summary>
        /// Construktor.
        /// </summary>
        /// <param name="viewModel">Single check window viewModel.</param>
        public SingleCheckProjectObserver(SingleCheckViewModel viewModel)
        {
            // The weak reference is set before any binding because SetBinding can already fire the
            // change callbacks with the current values, and those callbacks read ViewModel.
            // Holding the view model weakly means this observer does not keep it alive; once it is
            // collected, Target and so ViewModel are null.
            this.viewModel = new WeakReference(viewModel);

            // Binding data.
            Binding b0 = new Binding("SectionsViewModel.SelectedSection");
	        // With the view model as Source, the path is resolved against it and followed again
	        // when SectionsViewModel or its SelectedSection changes, as long as those objects
	        // raise property change notifications.
	        b0.Source = viewModel;
            SetBinding(SelectedSectionProperty, b0);
            // The three-step path makes the extreme callback fire both when another section is
            // selected and when the extreme inside the current section changes.
            Binding b1 = new Binding("SectionsViewModel.SelectedSection.SelectedSectionExtreme");
            b1.Source = viewModel;
            SetBinding(SelectedSectionExtremeProperty, b1);
            // When the project is bound, ProjectChanged fires at once if the view model already
            // holds a project, so the container handlers are attached during construction;
            // observerIsSet is still false then, so nothing is detached first.
            Binding b2 = new Binding("Project");
            b2.Source = viewModel;
            SetBinding(ProjectProperty, b2);
        }


        #endregion


        #region Dispose
        /// <summary>
        /// Class Dispose.
        /// </summary>
        public void Dispose()
        {
            // Removes the handlers this observer added, using the project recorded by the last
            // SetProjectObservers; if no project was ever observed it does nothing.
            DetachedProjectObservers();
            GC.SuppressFinalize(this);
        }
        #endregion


        #region Dependency properties

        /// <summary>
        /// Check member DependencyProperty.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void SelectedSectionChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by all instances, so the instance is taken from
            // sender, which is the object whose SelectedSection changed.
            SingleCheckProjectObserver observer = sender as SingleCheckProjectObserver;

            // Value new.
            if (e.NewValue != null)
            {
                // Loads of an extreme are hooked only when the newly selected section already has
                // a selected extreme. The concrete section type decides which load object is
                // observed and which field keeps it; a section type not listed leaves all fields
                // as they were.
                if (((ISectionViewModel)e.NewValue).SelectedSectionExtreme != null)
                {
                    ISingleCheckSection section = ((ISectionViewModel)((ISectionViewModel)e.NewValue).SelectedSectionExtreme).Section;
                    if (section != null)
                    {
                        // The field is passed by ref so SetNewObservedValue can store the new load
                        // object in it; the same handler serves every load kind and tells them
                        // apart by the sender's type.
                        if (section is StandardSectionExtreme)
                        {
                            // Prepare the observer on the input loads data.
                            ObservableItemsTools.SetNewObservedValue((section as StandardSectionExtreme).LoadingInSection,
                                ref observer.inputLoads,
                                new PropertyChangedEventHandler(observer.OnLoadingPropertyChanged));
                        }
                        else if (section is StandardSlabExtreme)
                        {
                            // Prepare the observer on the input loads data.
                            ObservableItemsTools.SetNewObservedValue((section as StandardSlabExtreme).LoadingInSlab,
                                ref observer.inputLoadsSlab,
                                new PropertyChangedEventHandler(observer.OnLoadingPropertyChanged));
                        }
                        else if (section is StagedSectionExtreme)
                        {
                            // Prepare the observer on the input loads data.
                            ObservableItemsTools.SetNewObservedValue((section as StagedSectionExtreme).LoadingInSection,
                                ref observer.inputLoadsStaged,
                                new PropertyChangedEventHandler(observer.OnLoadingPropertyChanged));
                        }
                    }
                }

                // Independent of the extreme: a staged section also has action-stage loads, kept
                // in inputLoadsActionStages. A null new value, that is a cleared selection,
                // changes nothing, so the loads observed before keep their handler.
                if (((ISectionViewModel)e.NewValue).Section is StagedSection)
                {
                    // Prepare the observer on the input loads data.
                    ObservableItemsTools.SetNewObservedValue<InputLoadsActionStages>((((ISectionViewModel)e.NewValue).Section as StagedSection).ActionStages,
                        ref observer.inputLoadsActionStages,
                        new PropertyChangedEventHandler(observer.OnLoadingPropertyChanged));
                }
            }
        }


        /// <summary>
        /// Check member DependencyProperty.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void SelectedSectionExtremeChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same type switch as in SelectedSectionChanged, but driven by the extreme binding, so
            // a change of extreme inside one section rehooks its loads without touching the action
            // stages.
            SingleCheckProjectObserver observer = sender as SingleCheckProjectObserver;
         
            // Value new.
            if (e.NewValue != null)
            {
                ISingleCheckSection section = ((ISectionExtremeViewModel)e.NewValue).Section;
                if (section != null)
                {
                    if (section is StandardSectionExtreme)
                    {
                        // Prepare the observer on the input loads data.
                        ObservableItemsTools.SetNewObservedValue((section as StandardSectionExtreme).LoadingInSection,
                            ref observer.inputLoads,
                            new PropertyChangedEventHandler(observer.OnLoadingPropertyChanged));
                    }
                    else if (section is StandardSlabExtreme)
                    {
                        // Prepare the observer on the input loads data.
                        ObservableItemsTools.SetNewObservedValue((section as StandardSlabExtreme).LoadingInSlab,
                            ref observer.inputLoadsSlab,
                            new PropertyChangedEventHandler(observer.OnLoadingPropertyChanged));
                    }
                    else if (section is StagedSectionExtreme)
                    {
                        // Prepare the observer on the input loads data.
                        ObservableItemsTools.SetNewObservedValue((section as StagedSectionExtreme).LoadingInSection,
                            ref observer.inputLoadsStaged,
                            new PropertyChangedEventHandler(observer.OnLoadingPropertyChanged));
                    }
                }
            }
        }

        /// <summary>
        /// The active project has changed, call appropriate handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ProjectChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SingleCheckProjectObserver observer = sender as SingleCheckProjectObserver;
            // Any change of the bound project re-attaches all observers; the old project's
            // observers are detached through the project they were attached to.
            if (e.NewValue != e.OldValue)
            {
                observer.SetProjectObservers();
            }
        }
        #endregion


        #region Internal method


        /// <summary>
        /// Attaches this observer to the containers of the current project. It returns early,
        /// leaving any earlier handlers in place, when there is no project or no container storage.
        /// Calling it again is allowed: an earlier registration is detached first, so repeated
        /// calls do not stack handlers on the same containers.
        /// </summary>
        internal void SetProjectObservers()
        {
            // ViewModel.Project is read here, which is the same value the Project dependency
            // property is bound to.
            if (ViewModel.Project == null || ViewModel.Project.ContainerStorage == null)
                return;

            // observerIsSet is set at the end of a registration and cleared at the end of a
            // detach.
            if (observerIsSet)
            {
                DetachedProjectObservers();
            }

            // get containers of the project
            var checkMemberContainer = ViewModel.Project.ContainerStorage.GetContainer<ICheckMember>();
            var singleCheckSectionContainer = ViewModel.Project.ContainerStorage.GetContainer<ISingleCheckSection>();
            var reinfSectionContainer = ViewModel.Project.ContainerStorage.GetContainer<IReinforcedSection>();
            var calculationSetupContainer = ViewModel.Project.ContainerStorage.GetContainer<ICalculationSetup>();
            var projectDataContainer = ViewModel.Project.ContainerStorage.GetContainer<IProjectData>();
            var projectDataConcreteContainer = ViewModel.Project.ContainerStorage.GetContainer<IProjectDataConcrete>();

            // add checking of new collection in container 
            ObservableItemsTools.RegisterContainerObservers(singleCheckSectionContainer, OnSectionCollectionChanged, OnSingleCheckSectionChanged);
            // Each call hands over a pair: the collection handler, which passes later changes of
            // that container to RegisterObservers with the matching property handler, and the
            // property handler itself.
            ObservableItemsTools.RegisterContainerObservers(checkMemberContainer, OnMemberCollectionChanged, OnMemberDataPropertyChanged);
            ObservableItemsTools.RegisterContainerObservers(reinfSectionContainer, OnReinfSectCollectionChanged, OnReinfSectPropertyChanged);
            ObservableItemsTools.RegisterContainerObservers(calculationSetupContainer, OnSetupCollectionChanged, OnSetupPropertyChanged);
            ObservableItemsTools.RegisterContainerObservers(projectDataContainer, OnProjectDataCollectionChanged, OnProjectDataPropertyChanged);
            ObservableItemsTools.RegisterContainerObservers(projectDataConcreteContainer, OnConcreteProjectDataCollectionChanged, OnConcreteENProjectDataPropertyChanged);

            // The three material containers are fetched inline; their property handlers all end in
            // DeleteResultChangedMaterial, filtered by the material interface of the container.
            ObservableItemsTools.RegisterContainerObservers(ViewModel.Project.ContainerStorage.GetContainer<IMatReinforcement>(), OnMatReinforcementCollectionChanged, OnMatReinforcementDataPropertyChanged);
            ObservableItemsTools.RegisterContainerObservers(ViewModel.Project.ContainerStorage.GetContainer<IMatPrestressSteel>(), OnMatPrestressSteelCollectionChanged, OnMatPrestressSteelDataPropertyChanged);
            ObservableItemsTools.RegisterContainerObservers(ViewModel.Project.ContainerStorage.GetContainer<IMaterial>(), OnMatCollectionChanged, OnMatDataPropertyChanged);

            // Register Section Extremes
            foreach (ISingleCheckSection section in singleCheckSectionContainer)
            {
                // Section extremes live in a collection inside each section, not in a container of
                // the storage, so the collection of each section present now is registered here,
                // and sections added later are covered by OnSectionCollectionChanged. Each section
                // in the container is expected to implement ISectionBase.
                ObservableItemsTools.RegisterContainerObservers((section as ISectionBase).SectionExtremes, OnSectionExtremeCollectionChanged, OnSingleCheckSectionExtremeChanged);
            }

            // Recorded at the end so that DetachedProjectObservers works on the project these
            // handlers were put on, even after ViewModel.Project has moved on to another one.
            observedProject = ViewModel.Project;
            observerIsSet = true;
        }

        /// <summary>
        /// Undoes SetProjectObservers with the same handler pairs, plus the handlers on the four
        /// observed load objects. It returns early, without clearing observerIsSet, when no project
        /// was observed or its storage is gone.
        /// </summary>
        internal void DetachedProjectObservers()
        {
            // Detaching uses the containers of the project the observers were attached to.
            if (observedProject == null || observedProject.ContainerStorage == null)
                return;

            var checkMemberContainer = observedProject.ContainerStorage.GetContainer<ICheckMember>();
            var singleCheckSectionContainer = observedProject.ContainerStorage.GetContainer<ISingleCheckSection>();
            var reinfSectionContainer = observedProject.ContainerStorage.GetContainer<IReinforcedSection>();
            var calculationSetupContainer = observedProject.ContainerStorage.GetContainer<ICalculationSetup>();
            var projectDataContainer = observedProject.ContainerStorage.GetContainer<IProjectData>();
            var projectDataConcreteContainer = observedProject.ContainerStorage.GetContainer<IProjectDataConcrete>();

            // Detach InputLoads oservers
            ObservableItemsTools.DetachObservedValue(inputLoads, OnLoadingPropertyChanged);
            // The load objects are passed as stored; any of them can be null when that load kind
            // was never selected or OnSingleCheckSectionChanged cleared the fields.
            ObservableItemsTools.DetachObservedValue(inputLoadsSlab, OnLoadingPropertyChanged);
            ObservableItemsTools.DetachObservedValue(inputLoadsStaged, OnLoadingPropertyChanged);
            ObservableItemsTools.DetachObservedValue(inputLoadsActionStages, OnLoadingPropertyChanged);

            // Detach observers on the Project
            ObservableItemsTools.DetachedContainerObservers(singleCheckSectionContainer, OnSectionCollectionChanged, OnSingleCheckSectionChanged);
            // Same containers and handler pairs as in SetProjectObservers; an event handler is
            // removed only when the same method on the same instance is given, so any pair changed
            // there has to be changed here as well.
            ObservableItemsTools.DetachedContainerObservers(checkMemberContainer, OnMemberCollectionChanged, OnMemberDataPropertyChanged);
            ObservableItemsTools.DetachedContainerObservers(reinfSectionContainer, OnReinfSectCollectionChanged, OnReinfSectPropertyChanged);
            ObservableItemsTools.DetachedContainerObservers(calculationSetupContainer, OnSetupCollectionChanged, OnSetupPropertyChanged);
            ObservableItemsTools.DetachedContainerObservers(projectDataContainer, OnProjectDataCollectionChanged, OnProjectDataPropertyChanged);
            ObservableItemsTools.DetachedContainerObservers(projectDataConcreteContainer, OnConcreteProjectDataCollectionChanged, OnConcreteENProjectDataPropertyChanged);
            
            ObservableItemsTools.DetachedContainerObservers(observedProject.ContainerStorage.GetContainer<IMatReinforcement>(), OnMatReinforcementCollectionChanged, OnMatReinforcementDataPropertyChanged);
            ObservableItemsTools.DetachedContainerObservers(observedProject.ContainerStorage.GetContainer<IMatPrestressSteel>(), OnMatPrestressSteelCollectionChanged, OnMatPrestressSteelDataPropertyChanged);
            ObservableItemsTools.DetachedContainerObservers(observedProject.ContainerStorage.GetContainer<IMaterial>(), OnMatCollectionChanged, OnMatDataPropertyChanged);

            // Detach Section Extremes
            foreach (ISingleCheckSection section in singleCheckSectionContainer)
            {
                // Walks the sections in the container at this moment; sections removed earlier had
                // their extremes handlers detached in OnSectionCollectionChanged on Remove.
                ObservableItemsTools.DetachedContainerObservers((section as ISectionBase).SectionExtremes, OnSectionExtremeCollectionChanged, OnSingleCheckSectionExtremeChanged);
            }

            observerIsSet = false;
        }

        #endregion


        #region OnPropertyChanged Containers

        /// <summary>
        /// On finished of SectionCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnSingleCheckSectionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // A null sender is ignored. A change with no property name counts as a change of every
            // property.
            if (sender == null) return;

            // Any change except Description invalidates the results of that section, so renaming
            // keeps them; a null name means all properties changed and deletes them too.
            if ((arg.PropertyName == null) || (arg.PropertyName != "Description"))
            {
                ViewModel.DeleteResultsActSection((ISingleCheckSection)sender);
            }

            if (arg.PropertyName != null && arg.PropertyName == "Description")
            {
                // For a Description change the data panel is refreshed for the currently selected
                // section, which need not be the sender.
                ViewModel.UpdateSectionDataProp(ViewModel.SelectedSingleCheckSection.ReinfSection, false);
            }

            // CheckMember is not Description, so by this point the section's results are already
            // deleted.
            if (arg.PropertyName != null && arg.PropertyName == "CheckMember")
            {
                // The section now belongs to another check member: that member's loads are applied
                // to it, navigation is re-evaluated and the member container is refreshed.
                ViewModel.UpdateLoadsOnMember((sender as ISingleCheckSection).CheckMember, null);
	            ViewModel.UpdateNavigatorVisibility();
	            ViewModel.NavigateCommand.RaiseCanExecuteChanged();
				ViewModel.Project.ContainerStorage.GetContainer<ICheckMember>().Refresh();
            }

            // Every change, Description included, ends with a full view update.
            ViewModel.UpdateView();

            // The cached load objects are dropped after each section change; the next change of
            // SelectedSection or SelectedSectionExtreme stores new ones through
            // SetNewObservedValue.
            inputLoads = null;
            inputLoadsSlab = null;
            inputLoadsStaged = null;
	        inputLoadsActionStages = null;
        }

        /// <summary>
        /// On finished of SectionCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnSingleCheckSectionExtremeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // Results of the section that owns the extreme are deleted on any change except
            // Description, and the view is updated in every case.
            if (sender == null) return;

            if ((arg.PropertyName == null) || (arg.PropertyName != "Description"))
            {
                ViewModel.DeleteResultsActSection((sender as ISectionExtremeBase).Section);
            }

            ViewModel.UpdateView();
        }


        /// <summary>
        /// On finished of ReinforcedSectionCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnReinfSectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // Case ReinforcedSection
            if (sender is IReinforcedSection)
	        {
                // The property name is decoded: several names carry a marker followed by a number,
                // which selects an item in the editor and returns without deleting results. Names
                // that match none of these branches fall through to the shared result deletion and
                // view refresh at the end.
                IReinforcedSection reinfSect = sender as IReinforcedSection;

                // A CrossSection change first lets the section rebuild its data from the project's
                // concrete setup, gathering problems into a fresh NonConformityInSection; it then
                // falls through to the result deletion and the CrossSection branch of the view
                // update.
                if (arg.PropertyName != null && arg.PropertyName == "CrossSection")
                {
                    var nonConformity = new NonConformityInSection();
                    reinfSect.OnChangeCrossSectionData(ViewModel.Project.ConcreteSetup, nonConformity, true, true);
                }

                // Region properties
                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedLayer"))        // On change SelectedSLayer object properties
                {
                    // Example: 'OnChangeActualSelectedLayer - 3' loses its first marker.Length
                    // characters, leaving '3', which parses to 3 and selects reinforcement layer
                    // 3. Remove assumes the name starts with the marker, and a name shorter than
                    // the marker makes Remove throw.
                    string marker = "OnChangeActualSelectedLayer - ";
                    string sValue = arg.PropertyName.Remove(0, marker.Length);
                    int val;
                    NumberStyles style = NumberStyles.Any;
                    // NumberStyles.Any with the invariant culture accepts surrounding spaces and a
                    // sign, so '-1' parses; text that fails to parse is ignored, and the handler
                    // returns either way.
                    if (Int32.TryParse(sValue, style, CultureInfo.InvariantCulture, out val))
                        ViewModel.UpdateSelectedReinfLayer(val);
                    return;
                }

                // The same marker pattern serves stirrups, looped bars, tendon ducts, tendons,
                // cuts and bent-up bar distances; only the marker and the view model method called
                // differ.
                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedStirrup"))        // On change SelectedSStirrup object properties
                {
                    string marker = "OnChangeActualSelectedStirrup - ";
                    string sValue = arg.PropertyName.Remove(0, marker.Length);
                    int val;
                    NumberStyles style = NumberStyles.Any;
                    if (Int32.TryParse(sValue, style, CultureInfo.InvariantCulture, out val))
                        ViewModel.UpdateSelectedStirrup(val);
                    return;
                }

                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedLoopedBar"))        // On change SelectedSLoopedBar object properties
                {
                    string marker = "OnChangeActualSelectedLoopedBar - ";
                    string sValue = arg.PropertyName.Remove(0, marker.Length);
                    int val;
                    NumberStyles style = NumberStyles.Any;
                    if (Int32.TryParse(sValue, style, CultureInfo.InvariantCulture, out val))
                        ViewModel.UpdateSelectedLoopedBarLayer(val);
                    return;
                }

                // The tendon duct test has to come before the tendon test:
                // 'OnChangeActualSelectedTendonDuct - 4' also contains
                // 'OnChangeActualSelectedTendon', and the tendon branch would strip its shorter
                // marker and try to parse 't - 4', which fails.
                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedTendonDuct"))        // On change SelectedSTendon object properties
                {
                    string marker = "OnChangeActualSelectedTendonDuct - ";
                    string sValue = arg.PropertyName.Remove(0, marker.Length);
                    int val;
                    NumberStyles style = NumberStyles.Any;
                    if (Int32.TryParse(sValue, style, CultureInfo.InvariantCulture, out val))
                        ViewModel.UpdateSelectedTendonDuctLayer(val);
                    return;
                }

                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedTendon"))        // On change SelectedSTendon object properties
                {
                    string marker = "OnChangeActualSelectedTendon - ";
                    string sValue = arg.PropertyName.Remove(0, marker.Length);
                    int val;
                    NumberStyles style = NumberStyles.Any;
                    if (Int32.TryParse(sValue, style, CultureInfo.InvariantCulture, out val))
                        ViewModel.UpdateSelectedTendonLayer(val);
                    return;
                }

                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedCut"))        // On change SelectedSCut object properties
                {
                    string marker = "OnChangeActualSelectedCut - ";
                    string sValue = arg.PropertyName.Remove(0, marker.Length);
                    int val;
                    NumberStyles style = NumberStyles.Any;
                    if (Int32.TryParse(sValue, style, CultureInfo.InvariantCulture, out val))
                        ViewModel.UpdateSelectedCut(val);
                    return;
                }

                // A bar added to a layer deletes the results of identical reinforced sections and
                // returns, skipping the shared clean-up and view refresh below.
                if (arg.PropertyName != null && arg.PropertyName.Contains("OnAddBarInLayer"))
                {
                    ViewModel.DeleteResultsIdenticalReinfSection(reinfSect, true);
                    return;
                }

                // The payload holds two integers, step and compute number, separated by a comma.
                // Example: 'OnChangeActualSelectedComponent - 2,-1' leaves '2,-1', splits into '2'
                // and '-1', and selects step 2 with no compute number. A single value or three
                // parts are ignored.
                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedComponent"))        // On change original section, need recalculate
                {
                    string marker = "OnChangeActualSelectedComponent - ";
                    string res = arg.PropertyName.Remove(0, marker.Length);
                    if (res.Contains(","))
                    {
                        string[] comb = res.Split(',');
                        if (comb != null && comb.Length == 2)
                        {
                            int step, computeNum;
                            NumberStyles style = NumberStyles.Any;
                            if (Int32.TryParse(comb[0], style, CultureInfo.InvariantCulture, out step))
                            {
                                if (Int32.TryParse(comb[1], style, CultureInfo.InvariantCulture, out computeNum))
                                {
                                    // compute number have -1 value if is not select
                                    ViewModel.UpdateSelectedComponent(step, computeNum);
                                }
                            }
                        }
                    }
                    return;
                }

                // Joint selection carries a single compute number; an empty payload is skipped
                // before parsing.
                if (arg.PropertyName != null && arg.PropertyName.Contains("OnChangeActualSelectedJoint"))        // On change original section, need recalculate
                {
                    string marker = "OnChangeActualSelectedJoint - ";
                    string res = arg.PropertyName.Remove(0, marker.Length);
                    if (res.Length > 0)
                    {
                        int computeNum;
                        NumberStyles style = NumberStyles.Any;
                        if (Int32.TryParse(res, style, CultureInfo.InvariantCulture, out computeNum))
                        {
                            // compute number have -1 value if is not select
                            ViewModel.UpdateSelectedJoint(computeNum);
                        }
                    }
                    return;
                }

                // The number after the marker becomes the default bent-up distance; like the
                // selection names this returns before any result is deleted.
                if (arg.PropertyName != null && arg.PropertyName.Contains("OnBentUpBarDistChange"))
                {
                    string marker = "OnBentUpBarDistChange - ";
                    string sValue = arg.PropertyName.Remove(0, marker.Length);
                    int val;
                    NumberStyles style = NumberStyles.Any;
                    if (Int32.TryParse(sValue, style, CultureInfo.InvariantCulture, out val))
                        ViewModel.SetDefaultBentUpDistance(val);
                    return;
                }

                // Force to update properties View for CssShape
                if ((arg.PropertyName != null) 
                    && (arg.PropertyName.Contains("OnMandrelDiameterChange")
                    || arg.PropertyName.Contains("OnBentUpBarChange")
                    || arg.PropertyName.Contains("OnReinforcementTypeChange")
                    || arg.PropertyName.Contains("OnPrestressReinforcementTypeChange")))
                {
                    // These four kinds of change alter which controls are shown, so visibility is
                    // notified again; they do not return, so the results are still deleted below.
                    ViewModel.NotifyVisibilityChanged();
                }

                // On change original section, need recalculate
                ViewModel.DeleteResultsIdenticalReinfSection(reinfSect, true);
                // Every name that reaches this point, null included, leaves the section's results
                // deleted, resets the concrete strength reduction factor and discards the
                // reinforced sections generated from this one.
                ViewModel.ResetConcreteStrengthReductionFactor();

                // On Change ReinforcedSectionData
                reinfSect.DeleteAllGeneratedReinfSection();

                // Case No internal data, need Update All
                if ((arg.PropertyName == null) || (arg.PropertyName == "ReinfSect"))
                {
                    // A null name or 'ReinfSect' means the whole section changed, so the entire
                    // view is updated.
                    ViewModel.UpdateView();
                }

                else if (arg.PropertyName != null && arg.PropertyName == "CrossSection")
                {
                    // Case is change CrossSection CssPoints
                    ViewModel.UpdateViewReinfSection("CssShape");
                    // Besides the shape view, the cross-section properties and this section's data
                    // panel are refreshed.
                    ViewModel.UpdateCrossSectionProperties("CssShape");
                    ViewModel.UpdateSectionDataProp(reinfSect, false, false);
                }
                else if (RefreshViewReinfSection(arg))
                {
                    // Special case when the material has changed => no need to update ReinforcedSection and CrossSection
                    // Last add : This special case is also when change BarDiameter in edit group bars
                    ViewModel.UpdateViewReinfSection(ViewModel.ControlerState.ToString());
                    // The refresh uses the name of the editor's current state, so only the part
                    // being edited is redrawn. Material and diameter changes skip this branch,
                    // because RefreshViewReinfSection returns false for them, so after their
                    // results are deleted no view refresh happens here.
                    ViewModel.UpdateSectionDataProp(reinfSect, false, false);
                }
            }
        }

        /// <summary>
        /// Returns false for the five material and diameter property names and true for any other
        /// name, a null name or null arguments. Example: 'OnBarMaterialChange' gives false and
        /// 'OnMandrelDiameterChange' gives true.
        /// </summary>
        private bool RefreshViewReinfSection(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            if (arg != null && arg.PropertyName != null)
            {
                if (arg.PropertyName == "Material" ||
                    arg.PropertyName == "OnBarMaterialChange" ||
                    arg.PropertyName == "OnGroupBarMaterialChange" ||
                    arg.PropertyName == "OnBarDiameterMultiChange" ||
                    arg.PropertyName == "OnGroupBarDiameterMultiChange")
                    return false;
            }
            return true;
        }


        /// <summary>
        /// On finished of SectionCollection.
        /// On change of the checkMember
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnMemberDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // Case CheckMember
            if (sender is ICheckMember)
            {
                // Results tied to the member are deleted first; the selected section's data panel,
                // the member loads (with the event arguments passed on), the rebuild flag and
                // navigation follow.
                ViewModel.DeleteResultsOnMember(sender as ICheckMember);

                // Only done when a section is selected, as in the project data handlers.
                if (ViewModel.SelectedSingleCheckSection != null)
                    ViewModel.UpdateSectionDataProp(ViewModel.SelectedSingleCheckSection.ReinfSection, false);

                ViewModel.UpdateLoadsOnMember(sender as ICheckMember, arg);

                ViewModel.SetRebuildProject(true, true);
	            ViewModel.UpdateNavigatorVisibility();
	            ViewModel.NavigateCommand.RaiseCanExecuteChanged();

                // For ForwardedPropertyChangedEventArgs the property name that counts is the one
                // in OriginalArgs.
                var cfa = arg as ForwardedPropertyChangedEventArgs;
                // Reinforced sections and all section view models are refreshed in two cases only:
                // plain arguments with no property name, or forwarded arguments whose original
                // name is MemberType. A plain 'MemberType' name or a forwarded null name does not
                // trigger the refresh.
                if ((cfa == null && arg.PropertyName == null) || 
                    (cfa != null && cfa.OriginalArgs.PropertyName != null && cfa.OriginalArgs.PropertyName.Equals("MemberType")))
                {
                    ViewModel.Project.ContainerStorage.GetContainer<IReinforcedSection>().Refresh();
                    foreach (var item in this.ViewModel.SectionsViewModel)
                    {
                        // Each section view model raises MemberData so that bindings to values
                        // depending on the member are read again.
                        item.NotifyPropertyChanged("MemberData");
                    }
                }
            }
        }

        /// <summary>
        /// Trigger handler on Loading changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnLoadingPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // One handler serves all four load objects, and the sender's type decides the
            // reaction. Results are deleted for the section of the current selection, read from
            // SelectedSection rather than from sender, so this relies on the selection still
            // matching the loads being observed.
            if (sender is InputLoads)
            {
                // Actual delete results of section
                ViewModel.DeleteResultsActSection(SelectedSection.SelectedSectionExtreme.Section);

                // Recalculate moment effect
                ViewModel.RecalcSecondOrderEffectAfterChange(true);

            }
            else if (sender is InputLoadsSlab)
            {
                // Actual delete results of section
                ViewModel.DeleteResultsActSection(SelectedSection.SelectedSectionExtreme.Section);
                // Slab loads recompute the two-way slab design forces instead of the second-order
                // effect.
                ViewModel.RecalculateDimForceTwoWaySlab(true);
            }
            else if (sender is InputLoadsStagedSectionExtreme)
            {
                // For staged extremes, changes to the seven load names listed here neither delete
                // results nor recalculate; any other name, null included, does both.
                if ((arg.PropertyName != "ULSLoad") &&
                    (arg.PropertyName != "AccidentalLoad") &&
                    (arg.PropertyName != "FatigueLoad") &&
                    (arg.PropertyName != "FatigueCyclicLoad") &&
                    (arg.PropertyName != "CharacteristicLoad") &&
                    (arg.PropertyName != "FrequentLoad") &&
                    (arg.PropertyName != "QuasiPermanentLoad"))
                {
                    // Actual delete results of section
                    ViewModel.DeleteResultsActSection(SelectedSection.SelectedSectionExtreme.Section);

                    // Recalculate moment effect
                    ViewModel.RecalcSecondOrderEffectAfterChange(true);
                }
            }
            else
            {            
                if (sender is InputLoadsActionStages)
                {
                    // Action stages ignore LoadImpulse and IdenticalPrestress; any other change, a
                    // null name included, deletes the section's results, recalculates long-term
                    // losses, refreshes navigation and, when a section is selected, its data
                    // panel. A sender of any other type does nothing.
                    if (arg.PropertyName != "LoadImpulse" &&
                        arg.PropertyName != "IdenticalPrestress")
                    {
                        // Actual delete results of section
                        ViewModel.DeleteResultsActSection(SelectedSection.Section);

                        // Recalculate Losses tension
                        ViewModel.RecalculateLongTermLosses(true);
	                    ViewModel.UpdateNavigatorVisibility();
	                    ViewModel.NavigateCommand.RaiseCanExecuteChanged();

						if (ViewModel.SelectedSingleCheckSection != null)
		                    ViewModel.UpdateSectionDataProp(ViewModel.SelectedSingleCheckSection.ReinfSection, false);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        #endregion


        #region ISetupObserver Members
        /// <summary>
        /// On finished of DefinitionSetupCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnSetupPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // Case Literature
            if (sender is ICalculationSetup)
	        {
                // Delete all results
                ViewModel.DeleteResultAllSection();
                // Reset Default Owner Component
                ViewModel.ResetOwnerComponent();
	            // Recalculate moment effect
	            ViewModel.RecalcSecondOrderEffectAfterChange(true);
	            // A change of any property of any calculation setup concerns every section: after
	            // all results are deleted, the owner component is reset and second-order effects
	            // are recalculated, the ribbon and buttons are refreshed.
	            ViewModel.UpdateRibbonAndButtons();
            }
        }
        #endregion


        #region IProjectDataConcreteObserver Members
        /// <summary>
        /// On finished of IProjectDataConcrete.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnConcreteENProjectDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // DesignWorkingLife and CodeEN1992_2 only delete all results; AnnexCode,
            // XMLSetupElement and UserLoadedSetup also reload the concrete setup. Other names
            // delete nothing.
            if (sender is IProjectDataConcrete)
        	{
                if (arg.PropertyName == "DesignWorkingLife" ||
                    arg.PropertyName == "CodeEN1992_2")
                {
                    ViewModel.DeleteResultAllSection();
                }

                else if (arg.PropertyName == "AnnexCode" ||
                    arg.PropertyName == "XMLSetupElement" ||
                    arg.PropertyName == "UserLoadedSetup")
                {
                    ViewModel.DeleteResultAllSection();
                    ViewModel.UpdateConcreteSetup();
                }

                // Whatever the name, the selected section's data panel is refreshed; without a
                // selection this is skipped.
                if (ViewModel.SelectedSingleCheckSection != null)
                    ViewModel.UpdateSectionDataProp(ViewModel.SelectedSingleCheckSection.ReinfSection, false);
            }
        }
        #endregion


        #region IProjectDataObserver Members
        /// <summary>
        /// On finished of IProjectData.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnProjectDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // Case DesignCode
            if (sender is IProjectData)
	        {
                // Only CodeDependentData deletes all results, reloads the concrete setup and
                // refreshes the section list; any other change of project data just refreshes the
                // selected section's data panel.
                if (arg.PropertyName == "CodeDependentData")
                {
                    ViewModel.DeleteResultAllSection();
                    ViewModel.UpdateConcreteSetup();
                    ViewModel.UpdateSectionListView();
                }
                
                if (ViewModel.SelectedSingleCheckSection != null)
                    ViewModel.UpdateSectionDataProp(ViewModel.SelectedSingleCheckSection.ReinfSection, false);
            }
        }
        #endregion


        #region Container Collection Changed
        /// <summary>
        /// On finished of SectionCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // RegisterObservers attaches the section property handler to, or detaches it from, the
            // changed items; the rest of this handler separately manages each section's extremes
            // collection.
            ObservableItemsTools.RegisterObservers(sender, e, OnSingleCheckSectionChanged);

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Added sections get the extremes collection handlers, so extremes created in them
                // later are observed too.
                foreach (var item in e.NewItems)
                {
                    ObservableItemsTools.RegisterContainerObservers(
                       (item as ISectionBase).SectionExtremes,
                       OnSectionExtremeCollectionChanged,
                       OnSingleCheckSectionExtremeChanged);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Removed sections have their extremes handlers detached. Replace and Move actions
                // change no extremes handlers here.
                foreach (var item in e.OldItems)
                {
                    ObservableItemsTools.DetachedContainerObservers(
                       (item as ISectionBase).SectionExtremes,
                       OnSectionExtremeCollectionChanged,
                       OnSingleCheckSectionExtremeChanged);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // On Reset the new items are not known from the event, so the collection itself is
                // walked. Each section extremes collection is detached and then registered
                // straight after, so it ends up with these handlers once.
                if (sender is IEnumerable)
                {
                    foreach (var item in sender as IEnumerable)
                    {
                        ObservableItemsTools.DetachedContainerObservers(
                           (item as ISectionBase).SectionExtremes,
                           OnSectionExtremeCollectionChanged,
                           OnSingleCheckSectionExtremeChanged);

                        ObservableItemsTools.RegisterContainerObservers(
                          (item as ISectionBase).SectionExtremes,
                          OnSectionExtremeCollectionChanged,
                          OnSingleCheckSectionExtremeChanged);
                    }
                }
            }
        }

        /// <summary>
        /// On finished of SectionExtremeCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSectionExtremeCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Extremes added to or removed from a section get or lose
            // OnSingleCheckSectionExtremeChanged through RegisterObservers.
            ObservableItemsTools.RegisterObservers(sender, e, OnSingleCheckSectionExtremeChanged);
        }

        /// <summary>
        /// On finished of MemberCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnMemberCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The same pattern holds for each container below: the collection handler passes the
            // change to RegisterObservers with that container's property handler.
            ObservableItemsTools.RegisterObservers(sender, e, OnMemberDataPropertyChanged);
        }
        
        /// <summary>
        /// On finished of ReinfSectCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnReinfSectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableItemsTools.RegisterObservers(sender, e, OnReinfSectPropertyChanged);
        }

        /// <summary>
        /// On finished of SetupCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSetupCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableItemsTools.RegisterObservers(sender, e, OnSetupPropertyChanged);
        }

        /// <summary>
        /// On finished of ProjectDataCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnProjectDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableItemsTools.RegisterObservers(sender, e, OnProjectDataPropertyChanged);
        }

        /// <summary>
        /// On finished of ProjectDataCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnConcreteProjectDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableItemsTools.RegisterObservers(sender, e, OnConcreteENProjectDataPropertyChanged);
        }

        /// <summary>
        /// On finished of MatReinforcementCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnMatReinforcementCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableItemsTools.RegisterObservers(sender, e, OnMatReinforcementDataPropertyChanged);
        }

        /// <summary>
        /// On finished of MatReinforcement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnMatReinforcementDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            if (sender is IMatReinforcement)
	        {
                // Any property change of a reinforcement material deletes results only in
                // reinforced sections that use a reinforcement material with the same Id.
                IMatReinforcement mat = sender as IMatReinforcement;
                DeleteResultChangedMaterial<IMatReinforcement>(mat);
            }
        }

        /// <summary>
        /// On finished of MatPrestressSteelCollection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnMatPrestressSteelCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableItemsTools.RegisterObservers(sender, e, OnMatPrestressSteelDataPropertyChanged);
        }

        /// <summary>
        /// On finished of MatPrestressSteel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void OnMatPrestressSteelDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            if (sender is IMatPrestressSteel)
	        {
                // Same for prestressing steel: only reinforced sections using a prestressing steel
                // with this Id lose their results.
                IMatPrestressSteel mat = sender as IMatPrestressSteel;
                DeleteResultChangedMaterial<IMatPrestressSteel>(mat);
            }
        }

        /// <summary>
        /// Process the collection of IMaterials - attach/detach listener.
        /// </summary>
        /// <param name="sender">Collection that has changed.</param>
        /// <param name="e">Event arguments.</param>
        void OnMatCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableItemsTools.RegisterObservers(sender, e, OnMatDataPropertyChanged);
        }

        /// <summary>
        /// Process change of data of the IMaterial.
        /// </summary>
        /// <param name="sender">The observed item that has changed.</param>
        /// <param name="arg">Event arguments.</param>
        void OnMatDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // With T as IMaterial, any used material carrying the same Id counts, whatever its
            // more specific type.
            IMaterial mat = sender as IMaterial;
            if (mat != null)
            {
                DeleteResultChangedMaterial<IMaterial>(mat);
            }
        }
        #endregion


        /// <summary>
        ///  Reset results for material in ren section.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="material"></param>
        void DeleteResultChangedMaterial<T>(IMaterial material) where T : class, IMaterial
        {
            if (material == null)
                return;

            // Scans every reinforced section of the current project.
            var reinfSectCont = ViewModel.Project.ContainerStorage.GetContainer<IReinforcedSection>();
            foreach (IReinforcedSection reinfSect in reinfSectCont)
            {
                // Example: with T as IMatReinforcement and material Id 7, a section whose used
                // list holds reinforcement Id 7 is cleared; a section that uses only another kind
                // of material with Id 7 is not, because OfType drops it first. A null list leaves
                // the section untouched.
                var matList = reinfSect.GetUsedReinfSectionMaterialList();
                if (matList != null)
                {
                    if (matList.OfType<T>().Any(m => m.Id == material.Id))
                    {
                        ViewModel.DeleteResultsIdenticalReinfSection(reinfSect, true);
                    }
                }
            }
        }
    }
}
