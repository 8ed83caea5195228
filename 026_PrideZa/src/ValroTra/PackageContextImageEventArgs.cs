using CI.DataModel;
using PrideZa;
using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: Opens a project from its folder.</summary>
	internal static class PackageContextImageEventArgs
	{
		public static IIdeaProject ToggleVector(IProjectFactory factory, string projectDir, ILibEntityRepository repository)
		{
			return factory.OpenFromDir(projectDir, repository);
		}
	}
}
