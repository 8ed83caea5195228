using System.IO;
using SyneLin;

namespace PrideZa
{
	/// <summary>
	/// The names 051's ProjectService uses for the project factory, the library repositories'
	/// factory and the project.
	/// </summary>
	public static class ProjectServiceNames
	{
		public static IIdeaProject OpenIdeaProject(this IProjectFactory factory, string projectDir, ILibEntityRepository libEntityRepository)
		{
			return factory.OpenFromDir(projectDir, libEntityRepository);
		}

		public static IIdeaProject OpenIdeaProject(this IProjectFactory factory, string projectDir, ILibEntityRepository libEntityRepository, Stream structModelDb)
		{
			return factory.OpenFromStream(projectDir, libEntityRepository, structModelDb);
		}

		/// <summary>The repository of the library in the folder, for the design code of the project's info.</summary>
		public static ILibEntityRepository Create(this ILibEntityReposFactory factory, string libraryPath, SyneLin.OpenModel.CountryCode countryCode)
		{
			return factory.Create(libraryPath, (GALVENO.CountryCode)(int)countryCode);
		}

		/// <summary>
		/// Whether the project's model keeps its changes as undoable transactions, and the project's
		/// version stamp once its model is saved: what either does no file shows.
		/// </summary>
		public static void EnableTransactions(this IIdeaProject project, bool enable)
		{
		}

		public static void InitVersion(this IIdeaProject project)
		{
		}
	}
}
