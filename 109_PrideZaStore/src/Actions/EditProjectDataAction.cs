using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Loading;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using SyneLin.OpenModel.Message;

namespace PrideZa.Store.Actions
{
	/// <summary>
	/// Edit a project data.
	/// </summary>
	public sealed class EditProjectDataAction : SetStorageAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EditProjectDataAction"/> class
		/// </summary>
		/// <param name="service">structure model service</param>
		/// <param name="currentStorage">current storage</param>
		/// <param name="newProjectData">new project data</param>
		public EditProjectDataAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, IProjectData newProjectData)
		{
			// All logic lives in the service; this only wraps its result as the new storage.
			Storage = service.EditProjectData(currentStorage, newProjectData);
		}
	}
}
