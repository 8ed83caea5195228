using System.IO;
using SyneLin;

namespace PrideZa
{
	/// <summary>
	/// Makes the project (IIdeaProject) that a program works on: a new one from its settings, or
	/// one opened from its folder or from a stream of its structural model.
	/// </summary>
	public interface IProjectFactory
	{
		IIdeaProject CreateNew(ProjectSettings newProjectSettings);

		IIdeaProject OpenFromDir(string projectDir, ILibEntityRepository libEntityRepository);

		IIdeaProject OpenFromStream(string projectDir, ILibEntityRepository libEntityRepository, Stream structModelDb);
	}
}
