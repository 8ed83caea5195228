using CI.Common;
using CI.ProjectData;
using GALVENO.StructModel;
using SyneLin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using PrideZa.Store.Model;
using System.Linq;

namespace PrideZa.Store.Actions
{
	using CI.DataModel;
	using PrideZa.SettingsStore.SharedSettingsFactory;
	using PrideZa.Store.Services;

	/// <summary>
	/// Create new project.
	/// </summary>
	public sealed class CreateProjectAction : ProjectAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateProjectAction" /> class.
        /// </summary>
        /// <param name="projectService">The project store service.</param>
        /// <param name="sharedSettingsFactory">The factory of shared application settings.</param>
        /// <param name="projectSettings">The project settings.</param>
        /// <param name="projectFolder">The path to the project folder.</param>
        /// <param name="projectOrigin">The project origin.</param>
		public CreateProjectAction(IProjectService projectService, ISharedSettingsFactory sharedSettingsFactory, IProjectSettingsCBT projectSettings, string projectFolder, OriginType projectOrigin, SourceAppType sourceApp, string sourceAppName, CI.Units.EUnitSystem unitSystem)
        {
            // The project must exist first because the structural model and settings read from it.
            Project = projectService.Create(projectFolder, projectSettings, projectOrigin, sourceApp, sourceAppName);
			StructuralModel = CreateStructuralModel(Project);

			// find the default template for the country
			var templates = new PrideZa.SettingsStore.Services.TemplatesOnDisk(SyneLin.Constants.SettingsTemplateFolder);
			// The default materials template for the country, if present, overrides the unitSystem
			// argument.
			var countryTemplate = templates.GetSettingsTemplates(CI.ApplicationSettings.SettingsType.Materials, projectSettings.CountryCode.GetCodeType()).FirstOrDefault(s => s.IsDefault);
			if(countryTemplate != null)
			{
				unitSystem = countryTemplate.UnitSystem;
			}

			// Reinforced-concrete material is always enabled for a new project, unlike open, which
			// checks the model.
			this.SharedAppSettings = sharedSettingsFactory.CreateApplicationSettings(projectSettings.CountryCode.GetCodeType(), unitSystem, containsRcMaterial: true, rootProjectFolder: Project.ProjectLocation.Root);
        }

		internal IAppSettings SharedAppSettings { get; }
        internal IStructuralModel StructuralModel { get; }

        /// <summary>The project's storage, as the structural model holds it.</summary>
        internal ContainerStorageImmutable Storage => (ContainerStorageImmutable)StructuralModel.ContainerStorage;
    }
}
