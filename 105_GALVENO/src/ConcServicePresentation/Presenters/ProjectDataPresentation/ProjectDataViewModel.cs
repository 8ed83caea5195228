/*
 * Exposes a project's general properties and design-code choice to the UI, and keeps a
 * code-specific concrete sub-view-model in step with the selected CountryCode. The text properties
 * (name, number, author and so on) read and write straight through the sub-view-model's
 * ProjectData. The Present*, NAButtonVisible and IsAllowedChangeNatCodeSetting flags are stored
 * here and pushed to the sub-view-model whenever they change. Changing CountryCode runs
 * CreateProjectDataConcreteVM: if the current concrete project data does not match the new code,
 * it rebuilds the storage material containers and the default materials for that code before
 * creating the new sub-view-model. Visibility of each code option and of the NA button comes from
 * values looked up on DE.Instance.Data by numeric key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Structure;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Owns the current ProjectDataConcreteViewModel and replaces it whenever the code changes;
    /// most other members either delegate to it or forward a flag to it.
    /// </summary>
    public class ProjectDataViewModel : CI.Common.NotifyPropertyChangedImpl, ICloneable, IPropertyDataChanged
    {
        IProjectData projectData;
        /// <summary>
        /// Resolves through the current sub-view-model on every access, so it yields null while no
        /// sub-view-model exists and changes as soon as CreateProjectDataConcreteVM swaps it.
        /// </summary>
        protected IProjectDataConcrete ProjectDataConcrete => ProjectDataConcreteVM?.ProjectDataConcrete;
        IContainerStorage storage;
        ProjectDataConcreteViewModel projectDataConcreteVM;
        IMprlItemToProjectControl mprlControler;
        
        internal IRcsModeler RcsModeler { get; set; }
        /// <summary>
        /// These flags start false, which lets the constructor's assignments of true pass each
        /// setter's change check and reach the sub-view-model.
        /// </summary>
        bool isAllowedChangeNatCodeSetting = false;
        bool nAButtonVisible = false;
        bool presentEviromentalSet = false;
        bool presentDefaultConcrete = false;
        bool presentDefaultReinforcement = false;
        bool presentDefaultTendon = false;
        bool enableProjectName = true;
        bool enableProjectProperties = true;
        bool presentDesignWorkingLife = false;

        /// <summary>
        /// The sub-view-model must be created before the flag assignments below, because each flag
        /// setter forwards its value only when ProjectDataConcreteVM is non-null.
        /// </summary>
        public ProjectDataViewModel(IProjectDataConcrete projDataConcrete, IProjectData projectData,
            IContainerStorage contStorage, IRcsModeler rcsModeler, IMprlItemToProjectControl mprlControler)
        {
            this.projectData = projectData;
            this.storage = contStorage;
            this.RcsModeler = rcsModeler;
            this.mprlControler = mprlControler;
            this.CreateProjectDataConcreteVM(projDataConcrete);
            this.PresentEviromentalSet = true;
            this.PresentDefaultConcrete = true;
            this.PresentDefaultReinforcement = true;
            this.PresentDefaultTendon = true;
            this.EnableProjectName = true;
            this.EnableProjectProperties = true;
            this.EnableCountryCode = true;
            this.PresentDesignWorkingLife = true;
            this.NAButtonVisible = true;
            this.IsAllowedChangeNatCodeSetting = true;

            // NAButtonVisible is turned back off when key 1004 holds a uint below 1, which for an
            // unsigned value means exactly 0; a missing key or a value of another type leaves it
            // true.
            if (DE.Instance.Data.TryGetValue(1004, out object code1D))
            {
                if (code1D is uint code && code < 1)
                {
                    NAButtonVisible = false;
                }
            }
        }

        /// <summary>
        /// Assigns only on an actual change and raises no PropertyChanged, since the storage is not
        /// bound by the UI.
        /// </summary>
        private IContainerStorage Storage
        {
            get => storage;
            set
            {
                if (this.storage != value)
                {
                    storage = value;
                }
            }
        }

        /// <summary>
        /// Copy constructor used by Clone: the project data and the sub-view-model are cloned, the
        /// RcsModeler is rebuilt with a new list of the source's functionality, and the storage is
        /// taken over by reference, so both copies share it.
        /// </summary>
        public ProjectDataViewModel(ProjectDataViewModel source)
        {
            this.EnableProjectName = source.EnableProjectName;
            this.EnableProjectProperties = source.EnableProjectProperties;
            // Requires the source's project data to implement ICloneable; the "as" cast yields
            // null if the clone is not an IProjectData.
            this.projectData = ((ICloneable)source.projectData).Clone() as IProjectData;
            this.RcsModeler = new RcsModeler()
            {
                Functionality = new List<RcsFuncion>(source.RcsModeler.GetFunctionality())
            };
            this.storage = source.Storage;
            this.projectDataConcreteVM = source.projectDataConcreteVM.Clone() as ProjectDataConcreteViewModel;
        }
        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        public object Clone()
        {
            return new ProjectDataViewModel(this);
        }

        public ProjectDataConcreteViewModel ProjectDataConcreteVM
        {
            get
            {
                return projectDataConcreteVM;
            }
            set
            {
                if (value != projectDataConcreteVM)
                {
                    projectDataConcreteVM = value;
                    OnPropertyChanged(nameof(ProjectDataConcreteVM));
                }
            }
        }

        /// <summary>
        /// This and the following text properties pass straight through to the sub-view-model's
        /// ProjectData and raise no PropertyChanged of their own.
        /// </summary>
        public string ProjectName
        {
            get { return ProjectDataConcreteVM.ProjectData.ProjectName; }
            set { ProjectDataConcreteVM.ProjectData.ProjectName = value; }
        }

        public string ProjectNo
        {
            get { return ProjectDataConcreteVM.ProjectData.ProjectNo; }
            set { ProjectDataConcreteVM.ProjectData.ProjectNo = value; }
        }

        public string Description
        {
            get { return ProjectDataConcreteVM.ProjectData.Description; }
            set { ProjectDataConcreteVM.ProjectData.Description = value; }
        }

        public string Author
        {
            get { return ProjectDataConcreteVM.ProjectData.Author; }
            set { ProjectDataConcreteVM.ProjectData.Author = value; }
        }

        public System.DateTime DateOfCreate
        {
            get { return ProjectDataConcreteVM.ProjectData.DateOfCreate; }
            set { ProjectDataConcreteVM.ProjectData.DateOfCreate = value; }
        }

        /// <summary>
        /// Formats DateOfCreate with the current culture's short date pattern; the empty setter
        /// discards any value written to it.
        /// </summary>
        public string DateOfCreateShort
        {
            get { DateTime d = this.DateOfCreate; return d.ToShortDateString(); }
            set { }
        }

        public string CodeName
        {
            // Returns an empty string while no sub-view-model exists.
            get => ProjectDataConcreteVM != null ? ProjectDataConcreteVM.GetCodeName() : string.Empty;
            set { }
        }

        public CountryCode CountryCode
        {
            get { return projectData.Code; }
            // The code is stored before the rebuild because CreateProjectDataConcreteVM decides
            // which sub-view-model to create by reading projectData.Code.
            set
            {
                if (value != projectData.Code)
                {
                    projectData.Code = value;
                    // Passes the current concrete data, which is reused if it already matches the
                    // new code and otherwise replaced by a freshly built one.
                    this.CreateProjectDataConcreteVM(this.ProjectDataConcrete);
                    OnPropertyChanged(nameof(CountryCode));
                }
            }
        }

        /// <summary>
        /// Each visibility is true when either key holds a uint above 0, or when neither key holds
        /// a uint at all; see IsCodeAvailable.
        /// </summary>
        public bool VisibleENCode => IsCodeAvailable(1001, 1002);

        public bool VisibleSIACode => IsCodeAvailable(1009, 1010);

        /// <summary>
        /// The same key is passed twice, so only key 1013 decides the result.
        /// </summary>
        public bool VisibleGFRPCode => IsCodeAvailable(1013, 1013);

        public bool NAButtonVisible
        {
            get { return nAButtonVisible; }
            set
            {
                if (value != nAButtonVisible)
                {
                    nAButtonVisible = value;
                    if (ProjectDataConcreteVM != null)
                        ProjectDataConcreteVM.SetNAButtonVisible(nAButtonVisible);
                }
            }
        }

        /// <summary>
        /// This and UserLoadedSetup go through ProjectDataConcrete, so they depend on a
        /// sub-view-model being present.
        /// </summary>
        public XElement XMLSetupElement
        {
            get { return ProjectDataConcrete.XMLSetupElement; }

            set
            {
                if (value != ProjectDataConcrete.XMLSetupElement)
                {
                    ProjectDataConcrete.XMLSetupElement = value;
                }
            }
        }

        public bool UserLoadedSetup
        {
            get { return ProjectDataConcrete.UserLoadedSetup; }

            set
            {
                if (value != ProjectDataConcrete.UserLoadedSetup)
                {
                    ProjectDataConcrete.UserLoadedSetup = value;
                }
            }
        }

        public bool IsAllowedChangeNatCodeSetting
        {
            get
            {
                return isAllowedChangeNatCodeSetting;
            }

            set
            {
                if (value != isAllowedChangeNatCodeSetting)
                {
                    isAllowedChangeNatCodeSetting = value;
                    if (ProjectDataConcreteVM != null)
                        ProjectDataConcreteVM.SetIsAllowedChangeNatCodeSetting(isAllowedChangeNatCodeSetting);
                }
            }
        }

        public bool PresentDesignWorkingLife
        {
            get => presentDesignWorkingLife;
            set
            {
                if (value != presentDesignWorkingLife)
                {
                    presentDesignWorkingLife = value;
                    if (ProjectDataConcreteVM != null)
                        ProjectDataConcreteVM.PresentDesignWorkingLife = presentDesignWorkingLife;
                }
            }
        }

        public bool PresentEviromentalSet
        {
            get => presentEviromentalSet;
            set
            {
                if (value != presentEviromentalSet)
                {
                    presentEviromentalSet = value;
                    if (ProjectDataConcreteVM != null)
                        ProjectDataConcreteVM.PresentEviromentalSet = presentEviromentalSet;
                }
            }
        }

        public bool PresentDefaultConcrete
        {
            get => presentDefaultConcrete;
            set
            {
                if (value != presentDefaultConcrete)
                {
                    presentDefaultConcrete = value;
                    if (ProjectDataConcreteVM != null)
                        ProjectDataConcreteVM.PresentDefaultConcrete = presentDefaultConcrete;
                }
            }
        }

        public bool PresentDefaultReinforcement
        {
            get => presentDefaultReinforcement;
            set
            {
                if (value != presentDefaultReinforcement)
                {
                    presentDefaultReinforcement = value;
                    if (ProjectDataConcreteVM != null)
                        ProjectDataConcreteVM.PresentDefaultReinforcement = presentDefaultReinforcement;
                }
            }
        }

        public bool PresentDefaultTendon
        {
            get => presentDefaultTendon;
            set
            {
                if (value != presentDefaultTendon)
                {
                    presentDefaultTendon = value;
                    if (ProjectDataConcreteVM != null)
                        ProjectDataConcreteVM.PresentDefaultTendon = presentDefaultTendon;
                }
            }
        }

        public bool EnableProjectName
        {
            get => enableProjectName;
            set
            {
                if (value != enableProjectName)
                {
                    enableProjectName = value;
                    OnPropertyChanged(nameof(EnableProjectName));
                }
            }
        }

        public bool EnableProjectProperties
        {
            get => enableProjectProperties;
            set
            {
                if (value != enableProjectProperties)
                {
                    enableProjectProperties = value;
                    OnPropertyChanged(nameof(EnableProjectProperties));
                }
            }
        }

        /// <summary>
        /// Plain auto-property: unlike the other flags it raises no notification and is not
        /// forwarded to the sub-view-model.
        /// </summary>
        public bool EnableCountryCode { get; set;}

        /// <summary>
        /// Public hook that lets other code raise PropertyChanged on this view-model for any
        /// property name.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            this.OnPropertyChanged(property);
        }

        /// <summary>
        /// Pairs an exposure class value with the text shown for it.
        /// </summary>
        public class ExposureClassesDataDescriptor
        {
            public ExposureClassesDataDescriptor(ExposureClassEc2 item, string itemDescription)
            {
                this.Item = item;
                this.ItemDescription = itemDescription;
            }
            public ExposureClassEc2 Item { get; set; }

            public string ItemDescription { get; set; }
        }

        /// <summary>
        /// Forwards the release to the current sub-view-model.
        /// </summary>
        public void Release()
        {
            projectDataConcreteVM.Release();
        }

        /// <summary>
        /// Called at the end of every sub-view-model rebuild so derived view-models can refresh
        /// their member-type state.
        /// </summary>
        protected virtual void UpdateMemberType() { }

        #region Private methods

        /// <summary>
        /// The three code checks are independent ifs, but only one can match because the code holds
        /// a single value; any other code leaves the current sub-view-model in place while still
        /// updating mprlControler and calling UpdateMemberType.
        /// </summary>
        private void CreateProjectDataConcreteVM(IProjectDataConcrete projectDataConcrete)
        {
            // A null input leaves everything unchanged, including mprlControler and the
            // UpdateMemberType call.
            if (projectDataConcrete == null)
            {
                return;
            }

            if (this.projectData.Code == CountryCode.EC2)
            {
                // Concrete data of another code type is replaced through the EN operations, then
                // the old sub-view-model is released before the new one is assigned.
                if (!(projectDataConcrete is Services.Concrete.Ec2.IProjectDataConcreteEc2))
                {
                    var operations = new SingleCheckProjectOperationsEN(this.Storage, null);

                    projectDataConcrete = this.CreateProjectDataConcrete(projectDataConcrete, operations);

                    this.ProjectDataConcreteVM.Release();
                }
                this.ProjectDataConcreteVM = new ProjectDataConcreteEC2ViewModel(projectDataConcrete,
                    this.projectData, this.Storage, this.RcsModeler, mprlControler);
            }

            if (this.projectData.Code == CountryCode.SIA)
            {
                if (!(projectDataConcrete is Services.Concrete.SIA.IProjectDataConcreteSIA))
                {
                    var operations = new SingleCheckProjectOperationsSIA(this.Storage, null);

                    projectDataConcrete = this.CreateProjectDataConcrete(projectDataConcrete, operations);

                    this.ProjectDataConcreteVM.Release();
                }
                this.ProjectDataConcreteVM = new ProjectDataConcreteSIAViewModel(projectDataConcrete,
                    this.projectData, this.Storage, this.RcsModeler, mprlControler);
            }

            if (this.projectData.Code == CountryCode.MC)
            {
                if (!(projectDataConcrete is Services.Concrete.GFRP.IProjectDataConcreteGFRP))
                {
                    var operations = new SingleCheckProjectOperationsGFRP(this.Storage, null);

                    projectDataConcrete = this.CreateProjectDataConcrete(projectDataConcrete, operations);

                    this.ProjectDataConcreteVM.Release();
                }
                // Unlike the EC2 and SIA view-models, the GFRP one is built without the
                // RcsModeler.
                this.ProjectDataConcreteVM = new ProjectDataConcreteGFRPViewModel(projectDataConcrete,
                    this.projectData, this.Storage, mprlControler);
            }

            // Keeps the controller's design code equal to the project code after every rebuild.
            if (mprlControler != null)
                mprlControler.DesignCode = projectData.Code;

            this.UpdateMemberType();
        }

        /// <summary>
        /// Builds concrete project data for another design code while keeping the user's default
        /// member settings.
        /// </summary>
        private IProjectDataConcrete CreateProjectDataConcrete(IProjectDataConcrete projectDataConcrete,
            SingleCheckProjectOperations projectOperations)
        {
            // The old code's material containers are removed first, so the defaults created next
            // replace them rather than sit alongside them.
            this.Storage.RemoveContainer<IMaterial>();
            this.Storage.RemoveContainer<IMatReinforcement>();
            this.Storage.RemoveContainer<IMatPrestressSteel>();

            projectOperations.CreateDefaultConcreteMaterials();
            projectOperations.CreateDefaultReinforcementMaterials();
            projectOperations.CreateDefaultPrestressSteelMaterials();

            // Cleared because the old defaults refer to materials whose containers were just
            // removed.
            projectDataConcrete.DefaultConcreteMaterial = null;
            projectDataConcrete.DefaultReinforcementMaterial = null;
            projectDataConcrete.DefaultTendonMaterial = null;

            //copy default member type and staged section from old projectDataConcrete
            MemberType memberType = projectDataConcrete.DefaultMemberType;
            // Member type, two-way slab type and staged-section flag are read from the old object
            // before it is replaced, then written onto the new one.
            TwoWaySlabType twoWaySlabType = projectDataConcrete.DefaultTwoWaySlabType;
            bool stagedSection = projectDataConcrete.DefaultStagedSection;

            projectDataConcrete = projectOperations.GetProjectDataConcrete();

            //set member type and staged section from old to new projectDataConcrete
            projectDataConcrete.DefaultMemberType = memberType;
            projectDataConcrete.DefaultTwoWaySlabType = twoWaySlabType;
            projectDataConcrete.DefaultStagedSection = stagedSection;

            // Passed by ref, so the operations may assign a different object, and that object is
            // what is returned.
            projectOperations.SetDefaultMaterials(ref projectDataConcrete);
            return projectDataConcrete;
        }

        /// <summary>
        /// Returns true as soon as either key holds a uint above 0. It returns false when at least
        /// one key holds a uint but every such uint is 0. It returns true when neither key holds a
        /// uint. Example: key 1001 missing and key 1002 holding 0u gives state false, so the result
        /// is false; both keys missing leaves state null, so the result is true.
        /// </summary>
        private bool IsCodeAvailable(int menuEN1D, int menuEN2D)
        {
            ///The uint should be greater than 0 to display the code.
            bool? state = null;

            if (DE.Instance.Data.TryGetValue(menuEN1D, out object code1D))
            {
                if (code1D is uint value)
                {
                    state = value != 0;
                    if (value > 0)
                        return true;
                }
            }

            if (DE.Instance.Data.TryGetValue(menuEN2D, out object code2D))
            {
                if (code2D is uint value)
                {
                    state = value != 0;
                    if (value > 0)
                        return true;
                }
            }

            // A missing key or a non-uint value never sets state, so only uint entries equal to 0
            // can make the result false.
            return state == null;
        }

        #endregion
    }
}
