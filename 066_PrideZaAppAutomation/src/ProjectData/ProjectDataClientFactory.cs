/*
 * Creates project-data clients by id, so callers depend on the interface instead of constructing
 * the pipe client themselves.
 */
namespace PrideZa.AppAutomation.ProjectData
{
	public interface IProjectDataClientFactory
	{
		IProjectDataService Create(string id);
	}

	internal class ProjectDataClientFactory : IProjectDataClientFactory
	{
		public IProjectDataService Create(string id)
		{
			return new ProjectDataClient(id);
		}
	}
}
