/*
 * Opens a project from a folder and gathers what the store needs from it: the project data record,
 * import messages, saved positions, local connections, members and RC items, an in-memory
 * structural model, and application settings. Every read after opening runs inside a backup
 * transaction on the project's container storage. The finally block ends that transaction even if
 * a read throws. The RC-material settings flag is set when the start cross-section of any 1D
 * element has a concrete component.
 */
using System.Collections.Immutable;
using System.Linq;
using CI.Common;
using CI.ProjectData;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	/// <summary>
	/// Open a project.
	/// </summary>
	public sealed class OpenProjectAction : ProjectAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OpenProjectAction" /> class.
		/// </summary>
		/// <param name="projectService">The project store service.</param>
		/// <param name="sharedSettingsFactory">The factory of shared application settings.</param>
		/// <param name="projectFolder">The path to the project folder.</param>
		/// <param name="unitSystem">The unit system.</param>
		public OpenProjectAction(IProjectService projectService, ISharedSettingsFactory sharedSettingsFactory, string projectFolder, CI.Units.EUnitSystem unitSystem)
		{
			// Open runs outside the try. If it throws, no transaction has been started and none is
			// ended.
			Project = projectService.Open(projectFolder);

			try
			{
				Project.ServiceInputParam.StructuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.Backup);
				// The project data is looked up under key 1. If that key is missing, TryGetValue
				// leaves data null, and ProjectData is set to null.
				Project.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<CI.ProjectData.IProjectData>().GetElements().TryGetValue(1, out CI.ProjectData.IProjectData data);
				Project.ServiceInputParam.ProjectData = data;

				ImportMessages = projectService.ReadImportMessages(Project.ProjectLocation);
				SavedPositions = projectService.ReadSavedPositions(Project.ProjectLocation);
				LocalConnections = projectService.ReadLocalConnections(Project);
				LocalMembers = projectService.ReadLocalMembers(Project);
				LocalRcs = projectService.ReadLocalRcs(Project);
				// The model wraps a new ContainerStorageImmutable built from the project's storage
				// while the transaction is still open.
				StructuralModel = CreateStructuralModel(Project);
				bool containsRcMaterial = false;
				if(this.StructuralModel.ContainerStorage.TryGetContainer<IElement1D>(out var container))
				{
					foreach(var element in container)
					{
						// Only CrossSectionBegin is checked, and the loop stops at the first
						// element with a concrete component.
						if(element.CrossSectionBegin.Components.Items.Any(x => x.Material is GALVENO.StructModel.Libraries.Material.IMatConcrete))
						{
							containsRcMaterial = true;
							break;
						}
					}
				}

				// The country code comes from the opened project's info rather than from a
				// parameter.
				this.SharedAppSettings = sharedSettingsFactory.CreateApplicationSettings(Project.ProjectInfo.CountryCode.GetCodeType(), unitSystem, containsRcMaterial, rootProjectFolder: Project.ProjectLocation.Root);
			}
			finally
			{
				Project.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
			}
		}

		internal ImmutableList<OpenMessage> ImportMessages { get; }
		internal ImmutableDictionary<SelectedItemType, System.Collections.Generic.List<int>> SavedPositions { get; }

		internal System.Collections.Generic.IEnumerable<NotContaineredItem> LocalConnections { get; }

		internal System.Collections.Generic.IEnumerable<NotContaineredItem> LocalMembers { get; }

		internal System.Collections.Generic.IEnumerable<NotContaineredItem> LocalRcs { get; }

		internal IAppSettings SharedAppSettings { get; }
        internal IStructuralModel StructuralModel { get; }

        /// <summary>The project's storage, as the structural model holds it.</summary>
        internal ContainerStorageImmutable Storage => (ContainerStorageImmutable)StructuralModel.ContainerStorage;
    }
}
