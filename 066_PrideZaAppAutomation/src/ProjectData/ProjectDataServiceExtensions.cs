namespace PrideZa.AppAutomation.ProjectData
{
	using System.IO;
	using System.Threading.Tasks;

	/// <summary>
	/// The project data client under the names that 051's member module asks the program that started
	/// it by: the client of the program's id, and the project's data as a stream, read off the calling
	/// thread (null data, as the service answers on a failure, gives a null stream).
	/// </summary>
	public static class ProjectDataServiceExtensions
	{
		public static IProjectDataService Get(this IProjectDataClientFactory factory, string id) => factory.Create(id);

		public static Task<Stream> GetProjectAsync(this IProjectDataService service, ProjectData projectData)
		{
			return Task.Run(() =>
			{
				byte[] data = service.GetData(projectData);
				return data == null ? null : (Stream)new MemoryStream(data);
			});
		}
	}
}
