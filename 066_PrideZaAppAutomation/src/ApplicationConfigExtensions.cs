namespace PrideZa.AppAutomation
{
	/// <summary>
	/// The start's configuration under the names that 051's member module reads it by: the project
	/// folder, the mode, the gRPC port, the id of the program that started it (its pipe handle, which
	/// the gRPC client and the automation hosting are named by) and the substructure to open.
	/// </summary>
	public static class ApplicationConfigExtensions
	{
		public static string GetProjectDirectory(this IApplicationConfig config) => config.ProjectPath;

		public static ApplicationMode GetApplicationMode(this IApplicationConfig config) => config.Mode;

		public static string GetGrpcPort(this IApplicationConfig config) => config.GrpcPort;

		public static string PipeHandle(this IApplicationConfig config) => config.ClientId;

		public static string GetSubStructureId(this IApplicationConfig config) => config.SubStructureId;
	}
}
