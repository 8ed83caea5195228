/*
 * Backs a section data panel in a single-check project. It shows the project description, code and
 * annex labels, design working life, the loads of the selected section extreme, and a licence
 * warning tied to cross-section components with a phase above 1. The project and the sections view
 * model are held through weak references, and the current selection is read live from SectionsVM
 * on each access. The constructor creates at most one load view model, matching the type of the
 * selected extreme; Dispose releases it and unsubscribes from SectionsVM. Any SectionsVM property
 * change is relayed as changes to CheckResults, OverallCheckResult and IsCalculated.
 */
using CI.Common;
using CI.CommonUI;
using GALVENO.Concrete.SingleCheckProject;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using CI.ProjectData;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Nonconformities;
using Prism.Commands;
using Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WsResources = SyneLin.WsResources.Properties.Resources;
using GALVENO.UI.Concrete.ServicePoint;
namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class SectionDataPropVM : NotifyPropertyChangedImpl, IDisposable
    {
        /// <summary>
        /// A weak reference, so this view model does not keep the project alive; once the project
        /// is collected, Project returns null, and getters that dereference it throw.
        /// </summary>
        private WeakReference projectWeakRef;

        /// <summary>
        /// A weak reference as well, so SectionsVM yields null after collection, which Dispose
        /// checks for.
        /// </summary>
        private WeakReference sectionsVMWeakRef;

        /// <summary>
        /// Used only by ShowImportStatus, to resolve the window registered as MainView as owner of
        /// the dialog.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// Set by the first Dispose, so later calls do nothing.
        /// </summary>
        bool disposed;

        /// <summary>
        /// Created in the constructor and released in Dispose.
        /// </summary>
        private ProjectDataInfoViewModel projectDataInfoVM;

        /// <summary>
        /// At most one of the three load view models is created, chosen by the type of the selected
        /// extreme; the other two stay null.
        /// </summary>
        private StandardSectionLoadViewModel standardSectionLoadVM;

        private SlabSectionLoadViewModel slabSectionLoadVM;

        private StagedSectionLoadViewModel stagedSectionLoadVM;

        /// <summary>
        /// Precondition: sectionsVM must have a selected section that is a SectionViewModel with a
        /// selected extreme. SelectedSectionVM and SelectedExtreme are dereferenced here without
        /// null checks.
        /// </summary>
        public SectionDataPropVM(SingleCheckProject project, IUnityContainer container, SectionsInProjectViewModel sectionsVM)
        {
            this.container = container;
            projectWeakRef = new WeakReference(project);
            // The SectionsVM getter used on the next line reads this weak reference, so it must be
            // set before subscribing.
            sectionsVMWeakRef = new WeakReference(sectionsVM);
            ((System.ComponentModel.INotifyPropertyChanged)SectionsVM).PropertyChanged += sectionsVMPropertyChanged;
            // The label is set only when both the section and its reinforced section exist;
            // otherwise it stays null.
            if (SelectedSectionVM.Section != null && SelectedSectionVM.ReinfSection != null)
            {
                SelectedCrossSection = Resources.CurrentReinfSection + " " + SelectedSectionVM.ReinfSection.Name;
            }
            projectDataInfoVM = new ProjectDataInfoViewModel(project);
            CountryCode countryCode = project.ProjectData.Code;
            // EN is the default; it is replaced only when the code-dependent data is Eurocode
            // data, so any other data passes EN to the load view model.
            NationalAnnexCode nationalAnnexCode = NationalAnnexCode.EN;
            if (Project.ProjectData.CodeDependentData is IProjectDataEc)
            {
                nationalAnnexCode = (Project.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode;
            }
            // Standard sections, slabs and staged sections each get their own load view model;
            // only the staged one also receives the project. An extreme of any other type creates
            // none.
            if (SelectedExtreme is StandardSectionExtreme)
            {
                standardSectionLoadVM = new StandardSectionLoadViewModel(Project.ProjectData, (SelectedExtreme as StandardSectionExtreme).LoadingInSection, countryCode, nationalAnnexCode);
            }
            else
            {
                if (SelectedExtreme is StandardSlabExtreme)
                {
                    slabSectionLoadVM = new SlabSectionLoadViewModel(Project.ProjectData, (SelectedExtreme as StandardSlabExtreme).LoadingInSlab, countryCode, nationalAnnexCode);
                }
                else if (SelectedExtreme is StagedSectionExtreme)
                {
                    stagedSectionLoadVM = new StagedSectionLoadViewModel(Project.ProjectData, (SelectedExtreme as StagedSectionExtreme).LoadingInSection, countryCode, nationalAnnexCode, project);
                }
            }
            // OpenDialogCommand is always executable, because CanOpenDialog returns true.
            Scene2D = new Scene2DAutoZoom();
            OpenDialogCommand = new DelegateCommand<object>(OpenDialog, CanOpenDialog);
        }

        public void Dispose()
        {
            // Does the full cleanup through Dispose(true); calling it again does nothing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // SectionsVM may already be collected, in which case there is nothing to
                    // unsubscribe from.
                    if (SectionsVM != null)
                    {
                        ((System.ComponentModel.INotifyPropertyChanged)SectionsVM).PropertyChanged -= sectionsVMPropertyChanged;
                    }
                    SelectedCrossSection = null;
                    if (projectDataInfoVM != null)
                    {
                        // Each load view model that was created is released and then dropped; the
                        // others are null and skipped.
                        projectDataInfoVM.Release();
                        projectDataInfoVM = null;
                    }
                    if (standardSectionLoadVM != null)
                    {
                        standardSectionLoadVM.Release();
                        standardSectionLoadVM = null;
                    }
                    if (slabSectionLoadVM != null)
                    {
                        slabSectionLoadVM.Release();
                        slabSectionLoadVM = null;
                    }
                    if (stagedSectionLoadVM != null)
                    {
                        stagedSectionLoadVM.Release();
                        stagedSectionLoadVM = null;
                    }
                }
                // The flag is set even when disposing is false, so a later Dispose(true) would
                // skip the cleanup.
                disposed = true;
            }
        }

        private void sectionsVMPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // No filtering by property name: every SectionsVM change raises all three.
            OnPropertyChanged("CheckResults");
            OnPropertyChanged("OverallCheckResult");
            OnPropertyChanged("IsCalculated");
        }

        /// <summary>
        /// The selected section itself, whereas SelectedExtreme is the extreme chosen within it.
        /// </summary>
        public ISingleCheckSection SelectedSection => SelectedSectionVM.Section;

        public ISingleCheckSection SelectedExtreme => SelectedExtremeVM.Section;

        public ISectionViewModel SelectedSectionVM => SectionsVM.SelectedSection;

        /// <summary>
        /// Returns null when the selected section is not a SectionViewModel; SelectedExtreme
        /// dereferences this without a check.
        /// </summary>
        public ISectionViewModel SelectedExtremeVM
        {
            get
            {
                if (SectionsVM.SelectedSection is SectionViewModel)
                {
                    return (SectionsVM.SelectedSection as SectionViewModel).SelectedSectionExtreme;
                }
                return null;
            }
        }

        public ProjectDataInfoViewModel ProjectDataInfoVM { get { return projectDataInfoVM; } }

        public StandardSectionLoadViewModel StandardSectionLoadVM { get { return standardSectionLoadVM; } }

        public SlabSectionLoadViewModel SlabSectionLoadVM { get { return slabSectionLoadVM; } }

        public StagedSectionLoadViewModel StagedSectionLoadVM { get { return stagedSectionLoadVM; } }

        /// <summary>
        /// A null Target casts to null, so after collection this returns null rather than throwing.
        /// </summary>
        public SingleCheckProject Project { get { return (SingleCheckProject)projectWeakRef.Target; } }

        /// <summary>
        /// Empty when there is no project data. Otherwise the description and author are joined
        /// with ", ": description D and author A give "D, A", and an empty description gives just
        /// "A".
        /// </summary>
        public string ProjectDescription
        {
            get
            {
                if (Project.ProjectData == null)
                {
                    return string.Empty;
                }
                string text = string.Empty;
                if (Project.ProjectData.Description != string.Empty)
                {
                    text = Project.ProjectData.Description + ", ";
                }
                return text + Project.ProjectData.Author;
            }
        }

        /// <summary>
        /// Rebuilt on each get: the project's sections whose reinforced section is the same object
        /// as the selected section's, compared by reference. Items that are not ISingleCheckSection
        /// are skipped.
        /// </summary>
        public IList<ISingleCheckSection> ListSource
        {
            get
            {
                System.Collections.IEnumerable sections = Project.Sections;
                IList<ISingleCheckSection> list = new List<ISingleCheckSection>();
                foreach (var item in sections)
                {
                    if (item is ISingleCheckSection && (item as ISingleCheckSection).ReinfSection == SelectedSection.ReinfSection)
                    {
                        list.Add(item as ISingleCheckSection);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification; it is set in the constructor and
        /// cleared in Dispose.
        /// </summary>
        public string SelectedCrossSection { get; set; }

        public SectionsInProjectViewModel SectionsVM { get { return (SectionsInProjectViewModel)sectionsVMWeakRef.Target; } }

        public SceneControl2D Scene2D { get; set; }

        /// <summary>
        /// EN 1992-2 wins when both extra-part flags are set; data that is not Ec2 gives an empty
        /// string.
        /// </summary>
        public string NormCode
        {
            get
            {
                if (Project.ProjectDataConcrete is IProjectDataConcreteEc2)
                {
                    if ((Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2)
                    {
                        return "EN 1992-1-1, EN 1992-2";
                    }
                    if ((Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_3)
                    {
                        return "EN 1992-1-1, EN 1992-3";
                    }
                    return "EN 1992-1-1";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// For Ec2 concrete data, CodeDependentData is expected to be IProjectDataEc. Annex codes
        /// not listed in the switch fall back to "EN", and data that is not Ec2 gives an empty
        /// string.
        /// </summary>
        public string AnnexCode
        {
            get
            {
                if (Project.ProjectDataConcrete is IProjectDataConcreteEc2)
                {
                    switch ((Project.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode)
                    {
                        case NationalAnnexCode.EN:
                            return "EN";
                        case NationalAnnexCode.CZE:
                            return WsResources.AnnexCodeCzech;
                        case NationalAnnexCode.SK:
                            return WsResources.AnnexCodeSlovak;
                        case NationalAnnexCode.ME:
                            return WsResources.AnnexCodeDutch;
                        case NationalAnnexCode.AT:
                            return WsResources.AnnexCodeAustria;
                        case NationalAnnexCode.BE:
                            return WsResources.AnnexCodeBelgium;
                        case NationalAnnexCode.DE:
                            return WsResources.AnnexCodeGermany;
                        case NationalAnnexCode.SG:
                            return WsResources.AnnexCodeSingapore;
                        case NationalAnnexCode.PL:
                            return WsResources.AnnexCodePoland;
                        case NationalAnnexCode.UnitedKingdom:
                            return WsResources.AnnexCodeBritish;
                        default:
                            return "EN";
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the working life from Ec2 or SIA data, checked in that order, and returns 0 for
        /// any other code.
        /// </summary>
        public int DesignWorkingLife
        {
            get
            {
                if (Project.ProjectDataConcrete is IProjectDataConcreteEc2)
                {
                    return (Project.ProjectDataConcrete as IProjectDataConcreteEc2).DesignWorkingLife;
                }
                if (Project.ProjectDataConcrete is IProjectDataConcreteSIA)
                {
                    return (Project.ProjectDataConcrete as IProjectDataConcreteSIA).DesignWorkingLife;
                }
                return 0;
            }
        }

        /// <summary>
        /// Null unless the selected extreme is a standard section; of the three load getters, at
        /// most one returns a value.
        /// </summary>
        public InputLoads InputLoadsSection
        {
            get
            {
                if (SelectedExtreme is StandardSectionExtreme)
                {
                    return (SelectedExtreme as StandardSectionExtreme).LoadingInSection;
                }
                return null;
            }
        }

        /// <summary>
        /// Null unless the selected extreme is a standard slab.
        /// </summary>
        public InputLoadsSlab InputLoadsSlab
        {
            get
            {
                if (SelectedExtreme is StandardSlabExtreme)
                {
                    return (SelectedExtreme as StandardSlabExtreme).LoadingInSlab;
                }
                return null;
            }
        }

        /// <summary>
        /// Null unless the selected extreme is a staged section.
        /// </summary>
        public InputLoadsStagedSectionExtreme InputLoadsStagedSectionExtreme
        {
            get
            {
                if (SelectedExtreme is StagedSectionExtreme)
                {
                    return (SelectedExtreme as StagedSectionExtreme).LoadingInSection;
                }
                return null;
            }
        }

        /// <summary>
        /// The warning is visible exactly when CheckProtectionComposite fails, and collapsed
        /// otherwise.
        /// </summary>
        public Visibility ProtectionErrVisible
        {
            get
            {
                if (CheckProtectionComposite())
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Always Error; whether the warning shows is decided only by ProtectionErrVisible.
        /// </summary>
        public CheckResult ProtectionErrStatus
        {
            get
            {
                return CheckResult.Error;
            }
        }

        /// <summary>
        /// The message text is empty whenever the check passes.
        /// </summary>
        public string ProtectionErrStr
        {
            get
            {
                if (!CheckProtectionComposite())
                {
                    return Resources.LicenceError;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The tooltip text is empty whenever the check passes.
        /// </summary>
        public string ProtectionErrTT
        {
            get
            {
                if (!CheckProtectionComposite())
                {
                    return Resources.SectionCheckCompositeTDAProtectNonc;
                }
                return string.Empty;
            }
        }

        public DelegateCommand<object> OpenDialogCommand { get; set; }

        /// <summary>
        /// Only the "ImportStatus" parameter opens a dialog; any other value is ignored.
        /// </summary>
        private void OpenDialog(object obj)
        {
            if (obj.ToString() == "ImportStatus")
            {
                ShowImportStatus();
            }
        }

        private bool CanOpenDialog(object arg)
        {
            return true;
        }

        /// <summary>
        /// Shows the project's import issues in a modal 640 by 310 window owned by the main window.
        /// ShowDialog blocks until the user closes it.
        /// </summary>
        private void ShowImportStatus()
        {
            System.Windows.Window window = new System.Windows.Window();
            ImportNonConformityPresenter importNonConformityPresenter = new ImportNonConformityPresenter();
            importNonConformityPresenter.DataContext = new ImportNonConformityVM(Project.ImportIssues, null);
            // No resolver overrides are passed, so the window comes from the MainView registration
            // as is.
            window.Owner = container.Resolve<System.Windows.Window>("MainView", new Unity.Resolution.ResolverOverride[0]);
            window.Title = Resources.Import;
            window.Content = importNonConformityPresenter;
            window.Height = 310.0;
            window.Width = 640.0;
            window.ShowDialog();
        }

        /// <summary>
        /// Fails only when the selected section's cross-section has a component with Phase above 1
        /// and the entry under key 1018 in DE.Instance.Data is present, non-null and zero. For
        /// example, phases 1 and 2 with an entry of 0 give false, and the warning shows; phases
        /// that are all 1 give true, whatever the entry holds. The unboxing cast requires the
        /// stored value to be a uint.
        /// </summary>
        private bool CheckProtectionComposite()
        {
            if (SelectedSection != null && SelectedSection.ReinfSection != null && SelectedSection.ReinfSection != null && SelectedSection.ReinfSection.CrossSection != null && SelectedSection.ReinfSection.CrossSection.Components.Items.Any((ICssComponent comp) => comp.Phase > 1) && DE.Instance.Data.TryGetValue(1018, out object value) && value != null && (uint)value < 1u)
            {
                return false;
            }
            return true;
        }
    }
}
