using SyneLin;

namespace PrideZa
{
	/// <summary>
	/// The name 051's ContainerStorageService reads a project's library repository by.
	/// </summary>
	public static class LibEntityRepositoryNames
	{
		public static ILibEntityRepository GetLibEntityRepository(this IIdeaProject project)
		{
			return project.LibraryEntityRepository;
		}
	}
}
