using CI.ProjectData;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using Redux;

namespace PrideZa.Store.Services
{
	/// <summary>
	/// The structural model service's actions under the names that 026's view models call them by.
	/// </summary>
	public static class StructuralModelServiceExtensions
	{
		/// <summary>
		/// The action that puts the edited project data into the storage (<see cref="EditProjectDataAction"/>:
		/// the service's <see cref="IStructuralModelService.EditProjectData"/> on the current storage).
		/// </summary>
		public static IAction LoadData(this IStructuralModelService service, ContainerStorageImmutable currentStorage, IProjectData projectData)
		{
			return new EditProjectDataAction(service, currentStorage, projectData);
		}
	}
}
