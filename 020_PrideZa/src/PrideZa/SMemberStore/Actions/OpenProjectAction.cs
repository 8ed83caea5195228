/*
 * Opens a project and turns it into an action that carries what the store needs to start work on
 * it. Both public constructors open the project folder through the project service, one of them
 * also with a structural model stream, and pass the result to the internal constructor. That
 * constructor first checks that the model's container storage holds at least one substructure.
 * Only then does it build the input model, the calculation and report settings, the unit system
 * and the shared app settings, copy the stored project data record onto the model store and save
 * the project in a transaction.
 */
using App.Actions;
using GALVENO;
using CI.ApplicationSettings;
using SyneLin;
using SyneLin.Connections;
using PrideZa.AppAutomation;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Services.CalculationSettings;
using System;
using System.IO;
using System.Linq;
using CI.ProjectData;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.Services;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services.CheckServices;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
// Both PrideZa.SMemberStore.States and PrideZa.Structure name a StructureModelType: the input model's is meant.
using StructureModelType = PrideZa.SMemberStore.States.StructureModelType;

namespace PrideZa.SMemberStore.Actions
{
    public sealed class OpenProjectAction : ProjectAction
    {
        /// <summary>
        /// When false, the constructor stops after storing the project, so _data, mode and
        /// sharedAppSettings keep their defaults and Data is null.
        /// </summary>
        private readonly bool isValid;
        private readonly InputModel _data;
        private readonly ApplicationMode mode;
        private readonly IIdeaProject projectData;
        private readonly IAppSettings sharedAppSettings;

        /// <summary>
        /// Opens through OpenAndAutomation, which also receives the structural model stream.
        /// </summary>
        public OpenProjectAction(
            IProjectService projectService,
            ISharedSettingsFactory sharedSettingsFactory,
            string projectFolder,
            ApplicationMode mode,
            Stream structModelStream)
            : this(
                projectService,
                sharedSettingsFactory,
                mode,
                projectService.OpenAndAutomation(projectFolder, structModelStream))
        {
        }

        public OpenProjectAction(
            IProjectService projectService,
            ISharedSettingsFactory sharedSettingsFactory,
            string projectFolder,
            ApplicationMode mode)
            : this(
                projectService,
                sharedSettingsFactory,
                mode,
                projectService.Open(projectFolder))
        {
        }

        internal OpenProjectAction(
            IProjectService projectService,
            ISharedSettingsFactory sharedSettingsFactory,
            ApplicationMode mode,
            IIdeaProject project)
        {
            // Assigned first because CheckProject and every later step reach the project through
            // this field or ProjectData.
            this.projectData = project;
            this.isValid = CheckProject(this.projectData);

            if (this.isValid)
            {
                var calcSettings = Services.CalculationSettingsService.Default(projectService, ProjectData.ProjectLocation);
                var reportSettings = Services.ReportSettingsService.Default(projectService, ProjectData.ProjectLocation);
                // A project without a design code is treated as EU, and the same fallback picks
                // the country for the template and the app settings below.
                CountryCode countryCode = ProjectData.DesignCode != null ? ProjectData.DesignCode.CountryId : CountryCode.EU;
                
                // Takes the first existing default-settings template for the country, and its unit
                // system wins over the current unit settings.
                var templateInfo = new TemplatesOnDisk(SyneLin.Constants.SettingsTemplateFolder)
                    .GetTemplates(SettingsType.Default, ProjectData.DesignCode?.CountryId.ToString() ?? CountryCode.EU.ToString())
                    .FirstOrDefault(t => t.Exists);
                // If there is no template and no parsable unit-system id, the enum's default value
                // is used.
                CI.Units.EUnitSystem unitSystem = default;
                if (templateInfo != null)
                {
                    unitSystem = templateInfo.UnitSystem;
                }
                else
                {
                    if (Enum.TryParse(UnitSettings.Current.GetUnitSystemId(), out CI.Units.EUnitSystem systemValue))
                    {
                        unitSystem = systemValue;
                    }
                }

                _data = new InputModel(
                    ProjectData.GetModelStore().StructuralModel.GetContainerStorage(),
                    countryCode,
                    calcSettings,
                    reportSettings);

                this.mode = mode;

                string appViewProfileId = ProjectData.ProjectLocation.GetAppViewProfileId(Data.AppViewProfile);
                // Reads Data, so it must come after _data is assigned above.
                bool isCold = Data.StructureModelType == StructureModelType.Cold;

                sharedAppSettings = sharedSettingsFactory.CreateAppSettings(ProjectData.DesignCode?.CountryId.ToString() ?? CountryCode.EU.ToString(), unitSystem, isCold, appViewProfileId);

                // Looks up the project data record stored under key 1. If there is none, the out
                // value is null and SetProjectData receives that null.
                ProjectData.GetModelStore().StructuralModel.GetContainerStorage().GetContainer<IProjectData>().Items.TryGetValue(1, out IProjectData storedProjectData);
                ProjectData.GetModelStore().SetProjectData(storedProjectData);
                // Saves the project with its container storage in a transaction, after the project
                // data has been set on the model store.
                ProjectSynchronizer.SaveProjectInTransaction(ProjectData, ProjectData.GetModelStore().StructuralModel.GetContainerStorage());
            }
        }

        public bool IsValid => this.isValid;

        public InputModel Data => this._data;

        internal ApplicationMode Mode => mode;

        public IIdeaProject ProjectData => this.projectData;

        /// <summary>The opened project, as 020's ProjectReducer and AppStateReducer read it.</summary>
        public ProjectReferenceInfo ProjectReferenceInfo => new ProjectReferenceInfo(ProjectData, CimSessionId);

        internal IAppSettings SharedAppSettings => this.sharedAppSettings;

        /// <summary>
        /// Returns Concrete as soon as any element of any member of any design member has a
        /// concrete material in the first component of its start cross-section. Otherwise it
        /// returns Steel, also when there are no design members.
        /// </summary>
        public SyneLin.WsLibCssService.MaterialType ResolveAppViewProfile()
        {
            foreach (var designMember in Data.Structure.SubStructure.DesignMembers)
            {
                bool hasConcreteMember = designMember.DesignMember.Members.Any(
                    item => (item as IMember1D).Elements.Any(
                        element => element.CrossSectionBegin.CrossSection.Components[0].Material is GALVENO.StructModel.Libraries.Material.IMatConcrete));
                if (hasConcreteMember)
                {
                    return SyneLin.WsLibCssService.MaterialType.Concrete;
                }
            }

            return SyneLin.WsLibCssService.MaterialType.Steel;
        }

        public override string ToString()
        {
            // A missing project or location leaves the name empty instead of throwing.
            return @$"[OpenProject] {Mode} {ProjectData?.ProjectLocation?.ProjectName}";
        }

        /// <summary>
        /// Returns false when any link from the project to its container storage is null, or when
        /// the storage has no substructure container. Otherwise it returns true only if that
        /// container holds at least one item. The storage is opened for writing and disposed in
        /// finally whatever the result.
        /// </summary>
        private static bool CheckProject(IIdeaProject project)
        {
            var data = project?.GetModelStore()?.StructuralModel?.GetContainerStorage();
            if (data == null) return false;
            data.WriteTransaction();
            try
            {
                if (data.TryGetContainer<ISubStructure>(out var substructure))
                {
                    return substructure.Count > 0;
                }
            }
            finally
            {
                data.Dispose();
            }
            return false;
        }

        /// <summary>
        /// The opened project with its input model and settings (this open), as 051's member module
        /// hands it on to <see cref="OpenProjectFromJsonAction"/>.
        /// </summary>
        public OpenProjectAction Project => this;
    }
}
